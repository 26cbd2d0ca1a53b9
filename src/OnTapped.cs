/*
 * A tap first resumes a paused game. Otherwise it dispatches DoInsertBlock only in the Waiting
 * phase and is ignored in every other phase.
 */
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnTapped : DraronexFramework.MVC.Command
{
    public GameController gameController;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if (gameController.IsPaused)
        {
            gameController.ui.pauseUI.Alpha = 0;
            gameController.Resume();
            return;
        }

        switch (gameController.CurrentPhase)
        {
            case GamePhase.Waiting:

                CommandManager.DispatchEvent(new GamePlayEvent("DoInsertBlock"));
                break;
        }
    }
}
