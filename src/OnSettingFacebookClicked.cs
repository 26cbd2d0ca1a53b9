/*
 * Opens the Facebook link from configuration data through Application.OpenURL after 0.2 seconds,
 * with input blocked until 0.3 seconds.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingFacebookClicked : Command {

  public UI ui;
  public DataManager dataManager;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    DelayedCaller.DelayedCall(0.2f, delegate
    {
      Application.OpenURL(dataManager.configurationData.facebookLink);
    });
    DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
  }
}
