/*
 * Opens the leaderboard from the results screen after 0.3 seconds, unblocks input at the same
 * moment, and deactivates its own game object.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using UnityEngine;
using YCoolSDK.Channel;

public class OnResultScoreClicked : Command
{

    public UI ui;
    public SocialManager socialManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        Utils.Log("OnResultScoreClicked Execute");

        DelayedCaller.DelayedCall(0.3f, socialManager.ShowLeaderBoard);
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The command's game object is deactivated at startup as well as after each Execute.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
        Utils.Log("OnResultScoreClicked Start");
    }
}
