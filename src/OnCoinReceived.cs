/*
 * Reports a coin reward to GameAnalytics, then shows a confirm popup with the amount put in place
 * of <coin>. The coins are added to player data and saved only when the popup is confirmed.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using System;
using DraronexFramework.Utils;
using GameAnalyticsSDK;

public class OnCoinReceived : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent eventObject = evt as GamePlayEvent;

        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", eventObject.num, "Reward", "Coin");

        // Input is blocked for 0.3 s while the popup appears, and the confirm handler blocks again
        // for its own 0.3 s.
        ui.Block();
        ui.confirmPopupUI.OnConfirmClicked = () =>
        {
            ui.Block();
            ui.popupDimming.Hide();
            ui.confirmPopupUI.Hide();
            ui.coinUI.ShowImmediately();
            // The display is set to the saved total before AddCoin gets the reward amount, and the
            // saved total is raised afterwards.
            ui.coinUI.SetCoin(dataManager.playerData.coin);
            ui.coinUI.AddCoin(eventObject.num);
            dataManager.playerData.coin += eventObject.num;
            dataManager.SaveData();
            DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
        };

        ui.popupDimming.Show();
        ui.confirmPopupUI.Show(dataManager.gameTextData.CoinReceived.Text.Replace("<coin>", eventObject.num.ToString()));
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
