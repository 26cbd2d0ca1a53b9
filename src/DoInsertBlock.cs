using DraronexFramework.MVC;

/// <summary>
/// A tap while waiting: a fit seats the block, a fit that reaches the challenge score ends the
/// challenge, anything else fails the insert.
/// </summary>
public class DoInsertBlock : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public DataManager dataManager;
    public BlockHolder blockHolder;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayData gamePlayData = dataManager.gamePlayData;

        if (!blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, gamePlayData.fitThreshold, 0))
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_INSERT_FAILED));
        }
        else if (gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Challenge && (int)gameController.CurrentScore + 1 == gamePlayData.challengeScore)
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_CHALLENGE_SUCCEED));
        }
        else
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_INSERT_SUCCEED));
        }
    }
}
