/*
 * Shows the title screen. It cancels delayed calls, sets the Title phase, fades the UI out, blocks
 * input and starts the music. It shows a cross-promotion banner only when ads are enabled and
 * internet is available. After 0.5 s it dispatches DoResetGame, rebuilds the home blocks on the
 * saved theme and slides them up from y -2 while the camera moves home. The title UI then fades in
 * and ui.DisBlock runs.
 */
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class DoStartTitle : Command 
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public BackGround backGround;
    public BGMPlayer bgmPlayer;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        DelayedCaller.KillEvery ();
        
        gameController.CurrentPhase = GamePhase.Title;

        ui.FadeOut(0.5f);
        ui.Block();
        bgmPlayer.Play();
        bgmPlayer.Fade(1,1);

		if(!dataManager.playerData.noads && gameController.IsInternetAvailable)
		{
		    adsManager.ShowCrossPromotionBanner();
		}

        // The nested delays are measured from this callback, so the title UI appears 0.6 s after
        // Execute and DisBlock runs at 1.1 s.
        DelayedCaller.DelayedCall(0.5f, () =>
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoResetGame"));

            backGround.fallSpeed = 0.0005f;

            blockHolder.CreateHomeBlocks(dataManager.themeDatas);
            blockHolder.defaultBlockHolder.MoveToImmediately(dataManager.playerData.currentThemeIndex);

            // The holder snaps to y -2 first, so the 5.5 s OutSine tween always rises the same
            // distance to 0.
            blockHolder.defaultBlockHolder.transform.localPosition = new UnityEngine.Vector3(0, -2, 0);
            blockHolder.defaultBlockHolder.transform.DOLocalMoveY (0, 5.5f).SetEase(DG.Tweening.Ease.OutSine);

            snapFitCamera.MoveToHome();

            DelayedCaller.DelayedCall(0.1f, () =>
            {
                blockHolder.defaultBlockHolder.SpreadBlockByIndex(dataManager.playerData.currentThemeIndex);
                ui.titleUI.Show();
                ui.FadeIn(0.5f);

            });

            DelayedCaller.DelayedCall(0.6f, () =>
            {
                ui.DisBlock();
            });
        });
    }
}
