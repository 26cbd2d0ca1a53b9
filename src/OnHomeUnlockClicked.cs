/*
 * Unlocks the current theme with coins. With too few coins the coin display beeps; otherwise a
 * popup shows the price, and confirming dispatches OnThemePurchased with the current theme.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnHomeUnlockClicked : Command {

  public GameController gameController;
  public DataManager dataManager;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    // The comparison is strict, so a balance exactly equal to the price goes on to the popup.
    if(dataManager.playerData.coin < gameController.CurrentTheme.price)
      {
      	DelayedCaller.DelayedCall(0.05f, ui.coinUI.Beep);
      	return;
      }
    ui.popupDimming.Show();
    ui.cancelPopupUI.OnConfirmClicked = delegate
    {
      ui.popupDimming.Hide();
      ui.cancelPopupUI.Hide();

      CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
    };
    ui.cancelPopupUI.OnCancelClicked = delegate
    {
      ui.popupDimming.Hide();

    };
    // The <coin> placeholder in the localized unlock text is replaced with the theme price.
    ui.cancelPopupUI.Show(dataManager.gameTextData.UnlockByCoin.Text.Replace("<coin>", gameController.CurrentTheme.price.ToString()));

  }
}
