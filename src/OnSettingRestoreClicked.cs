/*
 * Restores earlier purchases in a coroutine. With internet, it blocks input, turns off auto-pause
 * on focus, waits 0.2 seconds, pauses, shows a native loading indicator and starts the restore.
 * Both success and failure undo these steps in the same way.
 */
using System.Collections;
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingRestoreClicked : Command
{

    public IAPManager iapManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    IEnumerator ExecuteCoroutine()
    {
        // Without internet the coroutine ends before anything is blocked or paused.
        if(!GameController.Instance.IsInternetAvailable)
        {
            yield break;
        }
        GameController.Instance.ui.Block();
        GameController.Instance.AutoPauseOnFocus = false;
        yield return new WaitForSeconds(0.2f);
        GameController.Instance.Pause();
        MobileNative.ShowLoading();

        // Callbacks are assigned before RestorePurchases is called, so a result that arrives
        // straight away still finds them.
        iapManager.OnRestoreSucceed = delegate
        {
            MobileNative.HideLoading();
            GameController.Instance.Resume();
            GameController.Instance.AutoPauseOnFocus = true;
            GameController.Instance.ui.DisBlock();
        };
        iapManager.OnRestoreFailed = delegate
        {
            MobileNative.HideLoading();
            GameController.Instance.Resume();
            GameController.Instance.AutoPauseOnFocus = true;
            GameController.Instance.ui.DisBlock();
        };
        iapManager.RestorePurchases();
    }

}
