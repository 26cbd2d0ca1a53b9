/*
 * Grants a return reward. The amount carried by the event is logged to GameAnalytics and shown in
 * a confirm popup; confirming adds the coins to the balance, updates the coin display and saves.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnReturnCoinReceived : Command {

  public DataManager dataManager;
  public UI ui;
  
  public override void Execute(eDriven.Core.Events.Event evt)
  {
    // Expects a GamePlayEvent carrying the coin amount in num.
    GamePlayEvent eventObject = evt as GamePlayEvent;
    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ReturnReward", eventObject.num);
    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", eventObject.num, "Reward", "Coin");
    ui.Block();
    ui.confirmPopupUI.OnConfirmClicked = delegate
    {
      ui.Block();
      ui.popupDimming.Hide();

      ui.confirmPopupUI.Hide();
      ui.coinUI.ShowImmediately();
      // The display is reset to the stored balance before AddCoin, and the stored balance is
      // increased and saved only afterwards.
      ui.coinUI.SetCoin(dataManager.playerData.coin);
      ui.coinUI.AddCoin(eventObject.num);
      dataManager.playerData.coin += eventObject.num;
      dataManager.SaveData();

      DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    };
    ui.popupDimming.Show();
    ui.confirmPopupUI.Show(dataManager.gameTextData.CoinReceived.Text.Replace("<coin>", eventObject.num.ToString()));
    // Input is unblocked 0.3 seconds after the popup appears; confirming blocks it again for
    // another 0.3 seconds.
    DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
  }
}
