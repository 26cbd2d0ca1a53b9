/*
 * Continues the current game after a rewarded video. Callbacks are installed first; after 0.2
 * seconds the game pauses and the video is shown. Success resumes and dispatches DoContinueGame,
 * while failure resumes and unblocks input.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using YCoolSDK.Channel;

public class OnSavelifeWatchadClicked : Command
{

    public GameController gameController;
    public ADSManager adsManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        Utils.Log("OnSavelifeWatchadClicked显示");
        ui.Block();
        adsManager.OnAdsSucceed = delegate
        {
            GameController.Instance.Resume();
            CommandManager.DispatchEvent(new GamePlayEvent("DoContinueGame"));
        };
        adsManager.OnAdsFailed = delegate
        {
            ui.DisBlock();
            GameController.Instance.Resume();

        };
        DelayedCaller.DelayedCall(0.2f, delegate
        {
            GameController.Instance.Pause();
            adsManager.ShowRewardedVideo();
        });
    }
}
