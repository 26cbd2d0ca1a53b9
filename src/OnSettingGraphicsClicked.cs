/*
 * Cycles the graphics quality one step per tap in the order Best, Medium, Low, then back to Best.
 * Each step saves player data, refreshes the settings text, logs the new level to GameAnalytics
 * and dispatches OnQualityChanged.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingGraphicsClicked : Command {

  public UI ui;
  public DataManager dataManager;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    // Any other level matches no branch, so a tap changes nothing. One example is Lower, which is
    // set on slow processors at launch.
    if(dataManager.playerData.quality == GameQuality.Low)
      {
      	dataManager.playerData.quality = GameQuality.Best;
      	dataManager.SaveData();
        ui.settingUI.ResetText();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
        CommandManager.DispatchEvent(new GamePlayEvent("OnQualityChanged"));
      }
    else if(dataManager.playerData.quality == GameQuality.Medium)
      {
      	dataManager.playerData.quality = GameQuality.Low;
      	dataManager.SaveData();
        ui.settingUI.ResetText();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
        CommandManager.DispatchEvent(new GamePlayEvent("OnQualityChanged"));
      }
     else if(dataManager.playerData.quality == GameQuality.Best)
      {
      	dataManager.playerData.quality = GameQuality.Medium;
      	dataManager.SaveData();
        ui.settingUI.ResetText();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
        CommandManager.DispatchEvent(new GamePlayEvent("OnQualityChanged"));
      }
  }
}
