using DG.Tweening;
using DraronexFramework.MVC;

/// <summary>
/// After the save-life ad: the falling block goes back up to its start height and the run goes on
/// with its score.
/// </summary>
public class DoContinueGame : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public BlockHolder blockHolder;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Hiding also stops the countdown, so the result does not follow.
        ui.saveLifeUI.Hide();

        Block currentBlock = blockHolder.CurrentBlock;
        currentBlock.transform.DOKill();
        currentBlock.transform.DOLocalMoveY(dataManager.blockFormatData.blockFormats[0].location, 0.3f).SetEase(Ease.OutSine);
        currentBlock.currentStatus = BlockStatus.Active;
        blockHolder.NextBlock.currentStatus = BlockStatus.Active;

        bgmPlayer.Fade(1, 0.5f);
        ui.DisBlock();
        gameController.CurrentPhase = GamePhase.Waiting;
    }
}
