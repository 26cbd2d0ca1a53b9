/*
 * Runs the sequence after a falling block fits. As a coroutine it snaps the current block into the
 * next one and updates combo, score, speed, theme and coin rewards. It plays sound and particle
 * feedback, scrolls the blocks, background and particles upward, trims extra blocks and creatures,
 * and moves a new happy creature onto the fitted block. The phase is Inserting at the start,
 * Moving after about two thirds of the 0.4 s scroll, and Waiting once the next block exists.
 * OnTapped dispatches DoInsertBlock only in Waiting. Particle effectors are created on first use
 * and reused on later fits.
 */
using System.Collections;
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DG.Tweening;
using DraronexFramework.Utils;
using Stores;

public class OnInsertSucceed : DraronexFramework.MVC.Command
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
    private ParticleEffector fittingEffect;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        // Pending delayed calls are cancelled before a new fit starts, including a melody still
        // scheduled by the previous fit.
        DelayedCaller.KillEvery();
        gameController.CurrentPhase = GamePhase.Inserting;

        Block nowBlock = blockHolder.CurrentBlock;
        Block nextBlock = blockHolder.NextBlock;

        // Snap time grows with the gap between blocks: a distance of 5 gives 5/25 + 0.06 = 0.26 s.
        float tweenDuration = blockHolder.DistanceBetweenBlocks / 25f + 0.06f;
        float backGroundMovingTime = 0.4f;
        
        float blockPosY = nowBlock.transform.localPosition.y;

        nowBlock.currentStatus = BlockStatus.Inactive;
        nextBlock.currentStatus = BlockStatus.Active;
        // The fitted block becomes a child of the next block, which turns active and grey with its
        // fit guide hidden.
        nextBlock.AddChild(nowBlock);

        nextBlock.Color = Color.grey;
        nextBlock.FitGuideAlpha = 0;

        // Running tweens on both blocks and the creature holder are killed so the snap tweens
        // below do not compete with older ones.
        DOTween.Kill(nowBlock);
        DOTween.Kill(nextBlock);
        DOTween.Kill(nextBlock.transform);
        DOTween.Kill(nowBlock.transform);
        DOTween.Kill(creatureHolder.transform);

        // The block rotates to the nearest fitting angle and drops to local y 0 inside its new
        // parent.
        nowBlock.transform.DOLocalRotate(nextBlock.GetNearestFittingAngle(nowBlock), tweenDuration).SetEase(Ease.Linear);
        nowBlock.transform.DOLocalMoveY(0, tweenDuration, false).SetEase(Ease.InSine);

        // The wait runs 0.01 s past the tweens, then the local rotation is set exactly to zero.
        yield return new WaitForSeconds(tweenDuration + 0.01f);

        creatureHolder.transform.parent = null;
        nowBlock.transform.localEulerAngles = Vector3.zero;

        gameController.FitCombo++;
        gameController.CumulativeFit++;

        // Every slowerSpeedAtEvery fits, the speed is set from the number of completed intervals
        // and the combo restarts at 1. With 10, fit 20 calls ChangeSpeed(2).
        if (gameController.CumulativeFit % dataManager.gamePlayData.slowerSpeedAtEvery == 0)
        {
            gameController.ChangeSpeed(gameController.CumulativeFit / dataManager.gamePlayData.slowerSpeedAtEvery);
            gameController.FitCombo = 1;
        }
        // Score is read before its increment. With changeThemeAtEvery 20, the block skin advances
        // at score 16 and OnThemeChanged fires at 0, 20, 40 and so on.
        if ((gameController.CurrentScore + 4) % dataManager.gamePlayData.changeThemeAtEvery == 0)
        {
            gameController.CurrentTheme.NextBlockSkin();
        }
        if (gameController.CurrentScore % dataManager.gamePlayData.changeThemeAtEvery == 0)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", gameController.CurrentTheme));
        }
        gameController.CurrentScore++;

        ui.playUI.SetScore(gameController.CurrentScore);

        // This run's coins build up in EarnedCoin, doubled for no-ads players. The display shows
        // saved coins plus EarnedCoin, and nothing is saved here.
        if (gameController.CurrentScore % dataManager.gamePlayData.giveCoinEvery == 0 && dataManager.gamePlayData.giveCoinEnabled)
        {
            gameController.EarnedCoin += dataManager.gamePlayData.coinAmount * (dataManager.playerData.noads? 2 : 1);
            ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);
        }

        // The bonus fires when the combo is above 5 and combo − 1 is a multiple of 7, so at combos
        // 8, 15, 22 and so on.
        if(gameController.FitCombo > 5 && (gameController.FitCombo - 1)%7 == 0 && dataManager.gamePlayData.giveCoinEnabled)
        {
            gameController.EarnedCoin += dataManager.gamePlayData.bonusCoinAmount * (dataManager.playerData.noads ? 2 : 1);
            ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);

            soundEffector.PlaySound("Coins");

            if (coinEffect == null)
            {
                coinEffect = Instantiate(coinEffectPrefab).GetComponent<ParticleEffector>();
            }

            coinEffect.transform.position = nextBlock.transform.position + new Vector3(0, 1f, 0);
            coinEffect.Burst(15);
        }

        soundEffector.PlaySound("Fit");
        // The melody is chosen by the current combo and plays 0.11 s after the fit sound.
        DelayedCaller.DelayedCall(0.11f, () =>
            {
                soundEffector.PlayMelody(gameController.FitCombo);
            });

        if (dataManager.CurrentQualityData.emitFittingParticle)
        {
            if (fittingEffect == null)
            {
                fittingEffect = Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
            }
            fittingEffect.transform.position = nextBlock.transform.position + new Vector3(0, 1f, 0);
            fittingEffect.Burst(gameController.FitParticleAmount);
        }


        // A relative dip of 0.3 followed by a rise of 0.3 makes a bounce that ends at the starting
        // offset.
        nextBlock.DOBlockOffsetY(-0.3f, 0.05f, false).SetRelative(true).SetEase(Ease.OutSine);
        nextBlock.DOBlockOffsetY(0.3f, 0.2f, false).SetRelative(true).SetEase(Ease.OutSine).SetDelay(0.05f);


        FittingLine baseFittingLine = nextBlock.fittingLine;
        FittingLine firstFittingLine = nextBlock.fittingLine2;

        // Below FitLevel 5 the base line flashes from alpha 1. Above 8 it flashes from (level −
        // 8)/5, so level 10 gives 0.4. From level 5 up, the second line also grows to 1 + level/8
        // (1.625 at level 5) while fading out from 0.6.
        if (gameController.FitLevel < 5)
        {
            baseFittingLine.DoAlpha(1, 0.25f).From().SetEase(Ease.InSine);
        }
        else
        {
            if (gameController.FitLevel > 8)
            {
                baseFittingLine.DoAlpha((gameController.FitLevel - 8) / 5f, 0.25f).From().SetEase(Ease.InSine);
            }
            firstFittingLine.transform.localScale = baseFittingLine.transform.localScale;

            firstFittingLine.alpha = gameController.FitLevel >= 5 ? 0.6f : 0;
            firstFittingLine.transform.DOScale(1 + gameController.FitLevel / 8f, 0.7f).SetEase(Ease.OutCubic);
            firstFittingLine.DoAlpha(0, 0.6f).SetEase(Ease.OutSine);
        }

        // Past the quality limit only the last block in the chain is destroyed, one per fit.
        if (blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
        {
            blockHolder.CurrentBlock.GetLastBlock().Destroy();
        }

        // The target height adds a fixed rise plus an extra part scaled by the falling speed.
        blockHolder.MoveToNext(backGroundMovingTime, blockPosY + dataManager.gamePlayData.AddHeightWhenSucceed + gameController.CalculatedFallingSpeed * dataManager.gamePlayData.additionalHeightRatioWhenSucceed);

        sceneParticleGenerator.Scroll(backGroundMovingTime);

        // The background zooms in 2% per fit, capped at a scale of 1.6, and moves down by 0.2 over
        // the same scroll time.
        float targetScale = background.Scale * 1.02f;

        if (targetScale > 1.6f)
        {
            targetScale = 1.6f;
        }

        DOTween.To(() => background.Scale, (x) => background.Scale = x, targetScale, backGroundMovingTime).SetEase(Ease.InOutSine);
        DOTween.To(() => background.Y, (x) => background.Y = x, background.Y - 0.2f, backGroundMovingTime).SetEase(Ease.InOutSine);
        backGround.NextColor();


        // Static creatures are destroyed until the count is within the quality limit. The counter
        // stops the loop after 1000 passes if the count never drops.
        int j = 0;
        while (creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
        {
            if(j++ > 1000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }
            creatureManager.DestroyStaticCreature();
        }

        // At most one dynamic creature is turned static per fit.
        if(creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
        {
            creatureManager.MakeStaticCreature();
        }

        creatureHolder.Target = nextBlock;
        // The creature on the fitted block is replaced by a new happy dynamic one at its x and z
        // but at the block's height, with a swap effect parented to it.
        creatureManager.DestroySadCreature(nextBlock.creature);

        Creature creature = creatureManager.GenerateDynamicCreature();
        creature.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
        creature.transform.position = new Vector3(nextBlock.creature.transform.position.x, nextBlock.transform.position.y, nextBlock.creature.transform.position.z);
        creature.MakeHappy();
        creatureHolder.AddCreature(creature);

        GameObject swapEffect = Instantiate(swapEffectPrefab);
        swapEffect.transform.position = creature.transform.position;
        swapEffect.transform.parent = creature.transform;
        swapEffect.transform.localScale = Vector3.one;

        // The static Creature.Scale is tweened down by reduceCreatureScale each fit, and the
        // holder scales to the same target.
        DOTween.To(() => Creature.Scale, (x) => Creature.Scale = x, Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, backGroundMovingTime).SetEase(Ease.InOutSine);

        creatureHolder.transform.DOScale(Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, backGroundMovingTime).SetEase(Ease.InOutSine);

        gameController.FallingSpeed += dataManager.gamePlayData.additionalFallingSpeed;
        gameController.RotationSpeed += dataManager.gamePlayData.additionalRotationSpeed;

        // The tutorial ends once the score passes 3: the tutorial UI gives way to the coin and
        // play UI, and the flag is saved.
        if (!dataManager.playerData.tutorialPlayed && gameController.CurrentScore > 3)
        {
            ui.tutorialUI.Hide();
            ui.coinUI.Show();
            ui.playUI.Show();
            ui.playUI.SetScore(gameController.CurrentScore);
            dataManager.playerData.tutorialPlayed = true;
            dataManager.SaveData();
        }

        // With a 0.4 s scroll, Moving starts after 0.264 s, and Waiting follows 0.05 s later once
        // the next block is created.
        yield return new WaitForSeconds(backGroundMovingTime * 0.66f);

        gameController.CurrentPhase = GamePhase.Moving;

        yield return new WaitForSeconds(0.05f);

        blockHolder.CreateNextBlock(gameController.CurrentTheme);
        gameController.CurrentPhase = GamePhase.Waiting;
    }
}
