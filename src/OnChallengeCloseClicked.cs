/*
 * Closes the challenge screen. Input is blocked while the challenge UI hides, and half a second
 * later home updates resume and input is unblocked.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnChallengeCloseClicked : Command
{

    public GameController gameController;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.challengeUI.Hide();
        DelayedCaller.DelayedCall(0.5f, delegate
        {
            ui.homeUI.updateEnabled = true;
            ui.DisBlock();
        });
    }
}
