/*
 * Pays the configured coin reward for a rewarded video. After a 0.2-second delay the game pauses,
 * callbacks are installed and the video is shown. Success logs the ad, hides the watch-ad panel,
 * dispatches OnCoinReceived, resets the ad counter and saves; failure hides the panel and dimming.
 * Both outcomes resume the game and unblock input.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using GameAnalyticsSDK;
using YCoolSDK.Channel;

public class OnWatchAdButtonClicked : Command
{

    public UI ui;
    public ADSManager adsManager;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        Utils.Log("OnWatchAdButtonClicked显示");
        GameController.Instance.ui.Block();
        DelayedCaller.DelayedCall(0.2f, delegate
        {
            GameController.Instance.Pause();

            adsManager.OnAdsSucceed = delegate
            {
                GameAnalytics.NewDesignEvent("Ads:RewardAds", dataManager.configurationData.rewardAdCoin);
                ui.Block();
                ui.watchAdUI.Hide();
                CommandManager.DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardAdCoin));
                DelayedCaller.DelayedCall(0.5f, ui.DisBlock);
                // adsPlayed is set and adsCount reset to zero before SaveData, so both values are
                // stored.
                dataManager.playerData.adsPlayed = true;
                dataManager.playerData.adsCount = 0;
                dataManager.SaveData();

                GameController.Instance.Resume();
                GameController.Instance.ui.DisBlock();
            };
            adsManager.OnAdsFailed = delegate
            {
                ui.popupDimming.Hide();
                ui.watchAdUI.Hide();
                GameController.Instance.Resume();
                GameController.Instance.ui.DisBlock();
            };
            adsManager.ShowRewardedVideo();

        });

    }
}
