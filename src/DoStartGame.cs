/*
 * Starts a play session from a GamePlayEvent. Execute picks the event's gamePlayData or falls back
 * to the normal data, then a coroutine runs the start sequence over about 1.25 s. The coroutine
 * sends analytics, cancels delayed calls, resets play data and saves the chosen theme index. It
 * builds the initial blocks and gives the current block and its creature to the creature holder.
 * It then tweens the block, background and camera before showing the play UI. ui.Block and
 * ui.DisBlock bracket the sequence, and the phase goes from Starting to Waiting only at the end.
 */
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine;
using DG.Tweening;
using TMPro;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class DoStartGame : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BackGround background;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Execute expects a GamePlayEvent; its gamePlayData, when set, replaces the normal data
        // for this session.
        GamePlayEvent gamePlayEvent = evt as GamePlayEvent;

        if (gamePlayEvent.gamePlayData != null)
        {
            dataManager.gamePlayData = gamePlayEvent.gamePlayData;
        }
        else
        {
            dataManager.gamePlayData = dataManager.normalGamePlayData;
        }

        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
		GameAnalytics.NewDesignEvent ("ThemePlay:" + gameController.CurrentTheme.ID);

        DelayedCaller.KillEvery();

        dataManager.gamePlayData.Reset();
        gameController.CurrentPhase = GamePhase.Starting;
        soundEffector.PlaySound("Start", 1, 1f);
        
        ui.Block();
        ui.underBannerUI.Hide();
		ui.challengeUI.Hide ();

        // The theme shown on the home carousel becomes the current theme and is saved before any
        // blocks are built.
        dataManager.playerData.currentThemeIndex = ui.homeUI.Index;
        dataManager.SaveData();

        blockHolder.defaultBlockHolder.SpreadBlocks();

        blockHolder.CreateInitialBlocks(gameController.CurrentTheme);
        blockHolder.CurrentBlock.transform.DOLocalMoveX(0, 0.25f);

        blockHolder.CurrentBlock.Rotation = 0;
        
        creatureHolder.Target = blockHolder.CurrentBlock;

        creatureHolder.AddCreature(blockHolder.CurrentBlock.creature);

        gameController.StartGame();
        // Waits out the 0.25 s horizontal move started above before the home blocks are destroyed
        // and that tween is killed.
        yield return new WaitForSeconds(0.25f);

        blockHolder.defaultBlockHolder.DestroyBlocks();
        bgmPlayer.Fade(1, 0.5f);

        // Kills any tween still on the block transform, so only the vertical move below drives it.
        DOTween.Kill(blockHolder.CurrentBlock.transform);

        // animation
        blockHolder.CurrentBlock.transform.DOLocalMoveY(dataManager.blockFormatData.blockFormats[0].location, 0.5f).SetEase (Ease.InOutSine);
        // Tweens background.Y down by 0.7 over 1 s through getter and setter lambdas; for example,
        // a Y of 5.0 ends at 4.3.
        DOTween.To (() => background.Y, (x) => background.Y = x, background.Y - 0.7f, 1).SetEase (Ease.InOutSine);

        ui.homeUI.Hide();
        snapFitCamera.MoveToDefault();
        yield return new WaitForSeconds(1);

        blockHolder.GetBlock(0).creature.MakeHappy();
        ui.coinUI.Show();

        ui.playUI.bestScore.text = dataManager.playerData.bestScore.ToString();
        ui.playUI.ShowBestScore();

        ui.playUI.Show();
        ui.DisBlock();

        // Waiting is set only after the play UI is shown, so the phase stays Starting for the
        // whole animation.
        gameController.CurrentPhase = GamePhase.Waiting;
    }
}
