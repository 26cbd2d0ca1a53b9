/*
 * Starts a game after a rewarded video. Input is blocked, and after 0.2 seconds the game pauses,
 * ad callbacks are installed and the video is shown. Success resumes and dispatches DoStartGame;
 * failure resumes and unblocks input.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using YCoolSDK.Channel;

public class OnHomeWatchadClicked : Command {

  public GameController gameController;
  public ADSManager adsManager;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    Utils.Log("OnHomeWatchadClicked显示");
    ui.Block();
    DelayedCaller.DelayedCall(0.2f, delegate
    {
      GameController.Instance.Pause();

      adsManager.OnAdsFailed = delegate
      {
        ui.DisBlock();
        GameController.Instance.Resume();  
      };
      adsManager.OnAdsSucceed = delegate
      {
        GameController.Instance.Resume();
        CommandManager.DispatchEvent(new GamePlayEvent("DoStartGame"));
      };

      adsManager.ShowRewardedVideo();
    });
  }
}
