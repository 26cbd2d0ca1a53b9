/*
 * Plays the final fit of a challenge, then asks for the result screen. The coroutine sets the
 * Inserting phase, makes the next block the parent of the current one, and tweens the current
 * block down to local y 0 while turning it to the nearest fitting angle. After that insert time it
 * scores the fit, plays sound and particles, bounces the next block and lights its fitting lines,
 * and trims old blocks and creatures to the quality limits. It then puts a new happy creature on
 * the next block, creates the following block, resets the fit combo and dispatches DoShowResult.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnChallengeSucceed : Command
{
    public GameController gameController;
	public UI ui;
    public DataManager dataManager;
	public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BackGround backGround;
    public SnapFitCamera snapFitCamera;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;

    public GameObject fittingEffectPrefab;
    public GameObject swapEffectPrefab;
    public GameObject coinEffectPrefab;
    public SceneParticleGenerator sceneParticleGenerator;
    public BackGround background;

    private ParticleEffector coinEffect;
    /// <summary>
    /// Instantiated from fittingEffectPrefab on the first fit that emits particles, then reused on
    /// later fits.
    /// </summary>
    private ParticleEffector fittingEffect;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
		DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Inserting;

        Block currentBlock = blockHolder.CurrentBlock;
        Block nextBlock = blockHolder.NextBlock;

        // Insert time grows with block distance at 23 units per second plus 0.1 s; for example, a
        // distance of 4.6 gives 0.2 + 0.1 = 0.3 s.
        float insertTime = blockHolder.DistanceBetweenBlocks / 23f + 0.1f;
        float tightTime = 0.4f;

        float y = currentBlock.transform.localPosition.y;

        currentBlock.currentStatus = BlockStatus.Inactive;
        nextBlock.currentStatus = BlockStatus.Active;

        // With the current block parented under the next block, the local moves below are relative
        // to the next block, so local y 0 is the next block's origin.
        nextBlock.AddChild(currentBlock);
        nextBlock.Color = Color.grey;
        nextBlock.FitGuideAlpha = 0;

        // Both the block components and their transforms are killed, because DOTween tracks tweens
        // by target and these are separate targets.
        DOTween.Kill(currentBlock);
        DOTween.Kill(nextBlock);
        DOTween.Kill(nextBlock.transform);
        DOTween.Kill(currentBlock.transform);
        DOTween.Kill(creatureHolder.transform);

        // WorldAxisAdd adds the returned angle to the current rotation around world axes, so the
        // block turns by that amount rather than to it.
        currentBlock.transform.DOLocalRotate(nextBlock.GetNearestFittingAngle(currentBlock), insertTime, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
        currentBlock.transform.DOLocalMoveY(0, insertTime).SetEase(Ease.Linear);

        // The extra 0.01 s lets both insert tweens finish before the local rotation is set back to
        // zero.
        yield return new WaitForSeconds(insertTime + 0.01f);

        creatureHolder.transform.parent = null;
        currentBlock.transform.localEulerAngles = Vector3.zero;

        gameController.CurrentScore ++;

        ui.playUI.SetScore(gameController.CurrentScore);

        soundEffector.PlaySound("Fit", 1, 1f);
        // The melody is chosen 0.11 s after the fit sound; the complete melody plays only when the
        // new score equals the challenge target score.
        DelayedCaller.DelayedCall(0.11f, () =>
        {
            if(gameController.CurrentScore == dataManager.gamePlayData.challengeScore)
            {
                soundEffector.PlayCompleteMelody();
            }
            else
            {
                soundEffector.PlayMelody(gameController.FitCombo);
            }
        }, false, true);

        if (dataManager.CurrentQualityData.emitFittingParticle)
        {
            if (fittingEffect == null)
            {
                fittingEffect = Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
            }

            fittingEffect.transform.position = nextBlock.transform.position + new Vector3(0, 1, 0);
            fittingEffect.Burst(gameController.FitParticleAmount);
        }

        // Two relative offsets make a bounce: down 0.3 over 0.05 s, then up 0.3 over 0.2 s,
        // starting as the first ends, for a net offset of zero.
        nextBlock.DOBlockOffsetY(-0.3f, 0.05f).SetRelative().SetEase(Ease.OutQuint);
        nextBlock.DOBlockOffsetY(0.3f, 0.2f).SetRelative().SetEase(Ease.OutQuint).SetDelay(0.05f);

        FittingLine line1 = nextBlock.fittingLine;
        FittingLine line2 = nextBlock.fittingLine2;

        // Fit level picks the line effect. Below 5, only line1 flashes in from full alpha. From 5
        // to 8, only line2 pulses. Above 8, line1 also flashes in from (level - 8) / 5; for
        // example, level 10 gives 0.4.
        if (gameController.FitLevel < 5)
        {
            line1.DoAlpha(1, 0.25f).From().SetEase(Ease.OutQuint);
        }
        else 
        {
            if(gameController.FitLevel > 8)
            {
                line1.DoAlpha((float)(gameController.FitLevel - 8) / 5, 0.25f).From().SetEase(Ease.OutQuint);
            }

            line2.transform.localScale = line1.transform.localScale;
            // Inside this branch FitLevel is at least 5, so line2 always starts at 0.6 alpha here.
            line2.alpha = gameController.FitLevel >= 5 ? 0.6f : 0;
            // line2 grows from line1's scale to 1 + level / 8 over 0.7 s while fading out; for
            // example, level 6 ends at 1.75.
            line2.transform.DOScale(1 + gameController.FitLevel / 8f, 0.7f).SetEase(Ease.Linear);
            line2.DoAlpha(0, 0.6f).SetEase(Ease.OutQuint);
        }

        // Only the last block is removed, and at most one per fit.
        if(blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
        {
            blockHolder.CurrentBlock.GetLastBlock().Destroy();
        }

        // Static creatures are destroyed until the count is within the limit; the counter ends the
        // loop after about 1000 passes if destroying stops lowering the count.
        int limiter = 0;
        while(creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
        {
            if(limiter ++ > 1000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }
            creatureManager.DestroyStaticCreature();
        }
        // At most one dynamic creature is made static per fit when the dynamic limit is exceeded.
        if(creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
        {
            creatureManager.MakeStaticCreature();
        }

        // creature
        creatureHolder.Target = nextBlock;
		// The next block's own creature is removed and replaced by a new dynamic creature. It is
		// placed at that creature's x and z but at the block's y, then made happy and added to the
		// holder.
		creatureManager.DestroySadCreature(nextBlock.creature);
	    
		Creature creature = creatureManager.GenerateDynamicCreature();
		creature.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
		creature.transform.position = new Vector3(nextBlock.creature.transform.position.x, nextBlock.transform.position.y, nextBlock.creature.transform.position.z);
	    creature.MakeHappy();

	    creatureHolder.AddCreature(creature);
        
        // swap effect
        GameObject swapEffect = Instantiate(swapEffectPrefab);
        swapEffect.transform.position = creature.transform.position;
        swapEffect.transform.parent = creature.transform;
        swapEffect.transform.localScale = Vector3.one;

        gameController.FitCombo = 0;

        blockHolder.CreateNextBlock(gameController.CurrentTheme);
        blockHolder.AddCursor();

        nextBlock.transform.DOScale(0.9f, 0.3f).SetDelay(0.2f).SetEase(Ease.OutQuint);

		// The result is requested straight after this setup, while the bounce, line and scale
		// tweens and the delayed melody are still running.
		CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
    }
}
