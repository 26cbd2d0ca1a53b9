/*
 * Returns play to the home screen: it cancels pending delayed calls, fades out with input blocked,
 * waits for the fade, then resumes, dispatches DoResetGame, rebuilds and positions the home
 * blocks, fades in and dispatches DoStartHome.
 */
using System.Collections;
using DraronexFramework.Utils;
using DraronexFramework.MVC;
using eDriven.Core.Events;
using UnityEngine;

public class DoRestartGame : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public BackGround backGround;
    public ADSManager adsManager;

    public override void Execute(Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    IEnumerator ExecuteCoroutine()
    {
        // Runs first so delayed calls queued before the restart cannot fire after it.
        DelayedCaller.KillEvery();
        gameController.CurrentPhase = GamePhase.Home;
        adsManager.HideSquareBanner();
        ui.FadeOut(0.5f);
        ui.Block();

        // Waits the same 0.5 seconds as the fade-out, so the reset and rebuild happen while the
        // screen is faded.
        yield return new WaitForSeconds(0.5f);
        GameController.Instance.Resume();
        CommandManager.DispatchEvent(new GamePlayEvent("DoResetGame"));
        blockHolder.CreateHomeBlocks(dataManager.themeDatas);
        blockHolder.defaultBlockHolder.MoveToImmediately(ui.homeUI.Index);
        yield return new WaitForSeconds(0.1f);
        snapFitCamera.MoveToHome(0f);
        ui.FadeIn(0.5f);
        blockHolder.defaultBlockHolder.transform.SetLocalY(4.7f);

        CommandManager.DispatchEvent(new GamePlayEvent("DoStartHome"));
    }
}
