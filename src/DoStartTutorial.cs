/*
 * Starts the first-play tutorial as a timed coroutine. The make-bigger-planet hint shows for 3 s
 * and is hidden. After 1 s more, the initial blocks and creature are set up and the game starts
 * with the same block, background and camera tweens as a normal start. Half a second later the tap
 * guide appears and ui.DisBlock runs. The phase moves from Starting to Waiting one second after
 * that.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class DoStartTutorial : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public SnapFitCamera snapFitCamera;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;
    public BackGround background;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    private IEnumerator ExecuteCoroutine()
    {
        DelayedCaller.KillEvery ();

        gameController.CurrentPhase = GamePhase.Starting;

        ui.Block();
        ui.tutorialUI.ShowMakeBiggerPlanet();

        yield return new WaitForSeconds(3);

        ui.tutorialUI.HideMakeBiggerPlanet();

        yield return new WaitForSeconds(1);

        Debug.Log(dataManager.gamePlayData.blockMovements);
        blockHolder.CreateInitialBlocks(gameController.CurrentTheme);
        // Unlike a normal start, the home blocks are destroyed at once, because here the current
        // block gets no sideways slide to wait for.
        blockHolder.defaultBlockHolder.DestroyBlocks();
        
		creatureHolder.Target = blockHolder.CurrentBlock;

        creatureHolder.AddCreature(blockHolder.CurrentBlock.creature);
        gameController.StartGame();

        // animation
        DOTween.Kill(blockHolder.CurrentBlock.transform);

        blockHolder.CurrentBlock.transform.DOLocalMoveY(dataManager.blockFormatData.blockFormats[0].location, 0.5f).SetEase (Ease.InOutSine);
        DOTween.To (() => background.Y, (x) => background.Y = x, background.Y - 0.7f, 1).SetEase (Ease.InOutSine);

        snapFitCamera.MoveToDefault();
        blockHolder.GetBlock(0).creature.MakeHappy();

        yield return new WaitForSeconds(0.5f);
        
        ui.tutorialUI.ShowTapGuide();
        ui.DisBlock();

        yield return new WaitForSeconds(1);

        // Waiting is set a full second after DisBlock, so during that second the phase is still
        // Starting.
        gameController.CurrentPhase = GamePhase.Waiting;

        yield break;
    }
}
