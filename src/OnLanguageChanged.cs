/*
 * Reports the newly chosen language to GameAnalytics as a design event, then tells the UI to reset
 * its text.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnLanguageChanged : Command {

  public DataManager dataManager;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeLanguage:" + dataManager.playerData.language);
    ui.ResetText();
  }
}
