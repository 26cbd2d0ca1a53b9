/*
 * Opens the settings panel over a dimming layer, with input blocked for 0.3 seconds while it
 * appears.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnHomeSettingClicked : Command {

  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    ui.dimming.Show();
    ui.settingUI.Show();
    DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
  }
}
