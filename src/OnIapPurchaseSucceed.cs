/*
 * Applies a successful no-ads purchase: it sets and saves the flag, refreshes the settings text,
 * plays a sound and dispatches DoHideBanner. Analytics design events are sent only when the event
 * carries product data.
 */
using eDriven.Core.Events;
using DraronexFramework.MVC;
using UnityEngine;
using GameAnalyticsSDK;

public class OnIapPurchaseSucceed : DraronexFramework.MVC.Command
{
    public DataManager dataManager;
    public UI ui;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        Debug.Log("[OnIapPurchaseSucceed] : Execute");

        ProductData data = (evt as IAPEvent).productData;

        dataManager.playerData.noads = true;
        dataManager.SaveData();

        ui.settingUI.ResetText();

        GameController.Instance.soundEffector.PlaySound("Unlock");

        CommandManager.DispatchEvent(new GamePlayEvent("DoHideBanner"));

        if (data == null) return;

        // Exceptions from the play-time and play-count events are swallowed, so the purchase event
        // below is still sent.
        try
        {
            GameAnalytics.NewDesignEvent("NoAds:PlayTime", dataManager.playerData.playedTime);
            GameAnalytics.NewDesignEvent("NoAds:PlayCount", dataManager.playerData.playCount);
        }
        catch { }

        GameAnalytics.NewDesignEvent("NoAds:Purchase:" + data.playstoreID);
    }
}
