/*
 * Buys the no-ads product. Without internet it returns at once; otherwise, after 0.2 seconds,
 * purchase callbacks are installed and the purchase starts. Success sets the noads flag, saves and
 * refreshes text, and both success and failure unblock input.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingNoadsClicked : Command {

  public GameController gameController;
  public IAPManager iapManager;
  public DataManager dataManager;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    if(!gameController.IsInternetAvailable)
      return;
      
    ui.Block();
    DelayedCaller.DelayedCall(0.2f,
    delegate
    {
      iapManager.OnPurchaseSucceed = delegate
      {
        dataManager.playerData.noads = true;
        dataManager.SaveData();
        ui.DisBlock();

        ui.ResetText();
      };
      iapManager.OnPurchaseFail = delegate
      {
        ui.DisBlock();
      };
      iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS)); 
    });
  }
}
