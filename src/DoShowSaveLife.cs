/*
 * Puts play into the save-life phase: it cancels pending delayed calls, marks save-life as used,
 * resets speed, shows the save-life UI, sets both blocks Active again and calls ui.DisBlock 0.3 s
 * later.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class DoShowSaveLife : Command 
{
    public GameController gameController;
    public UI ui;
    public BlockHolder blockHolder;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        DelayedCaller.KillEvery ();

        gameController.CurrentPhase = GamePhase.SaveLife;
        gameController.SaveLifeUsed = true;
        gameController.ResetSpeed();

		ui.saveLifeUI.Show();

        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
        blockHolder.NextBlock.currentStatus = BlockStatus.Active;

        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
