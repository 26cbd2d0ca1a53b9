/*
 * Returns to the home screen. It cancels delayed calls, sets the Home phase, blocks the UI, raises
 * the home block holder and gathers its blocks, lowers the music, and shows the coin and reward-ad
 * UI. The theme the home carousel opens on depends on the last mode. After a challenge where
 * playerData.ChallengeScore equals the length of challengeCompleted and no reward has been given,
 * it opens on the challenge theme and grants it half a second later. Otherwise it opens on the
 * saved theme. Each branch schedules ui.DisBlock: after 1 s in the reward case and after 0.3 s
 * otherwise.
 */
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class DoStartHome : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public ADSManager adsManager;
    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        DelayedCaller.KillEvery ();
        
        gameController.CurrentPhase = GamePhase.Home;
        
        ui.Block();

        // animation
        blockHolder.defaultBlockHolder.transform.DOKill();
        blockHolder.defaultBlockHolder.transform.DOLocalMoveY(4.7f, 0.7f).SetEase(Ease.InOutSine);
        blockHolder.defaultBlockHolder.GatherBlocks(0.5f);
        
        bgmPlayer.Fade(0.4f, 0.5f);

        ui.coinUI.Show();
        ui.underBannerUI.ShowRewardAds();

        if(!dataManager.playerData.noads)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoShowBanner"));
        }

        if(dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Challenge)
        {
            // Both conditions must hold; once challengeRewarded is set, later visits take the
            // plain challenge branch instead.
            if(dataManager.playerData.ChallengeScore == dataManager.playerData.challengeCompleted.Length && !dataManager.playerData.challengeRewarded)
            {
                ui.homeUI.Show(dataManager.ChallengeThemeIndex, dataManager.themeDatas.Length);
                // The reward is granted 0.5 s after the carousel shows the challenge theme, and
                // the saved current theme index is switched to that theme.
                DelayedCaller.DelayedCall(0.5f, () =>
                {
                    dataManager.playerData.challengeRewarded = true;
                    dataManager.playerData.currentThemeIndex = dataManager.ChallengeThemeIndex;
                    CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
                });
                // Measured from Execute, not from the previous delay, so DisBlock runs 0.5 s after
                // the reward is granted.
                DelayedCaller.DelayedCall(1, () =>
                {
                    ui.DisBlock();
                });
            }
            else
            {
                // The plain challenge branch also shows the challenge UI on top of the carousel.
                ui.homeUI.Show(dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
                ui.challengeUI.Show();

                DelayedCaller.DelayedCall(0.3f, () =>
                {
                    ui.DisBlock();
                });
            }
        }
        else
        {
            ui.homeUI.Show(dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);

            DelayedCaller.DelayedCall(0.3f, () =>
            {
                ui.DisBlock();
            });
        }
    }

    private void OnChallengeCompleted()
    {
        dataManager.playerData.challengeRewarded = true;
        dataManager.playerData.currentThemeIndex = dataManager.ChallengeThemeIndex;
        CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
    }

    private void DisBlock()
    {
        ui.DisBlock();
    }
    
    private void OnRated()
    {
        ui.DisBlock();
    }

    private void OnNoThanks()
    {
        ui.DisBlock();
    }
}
