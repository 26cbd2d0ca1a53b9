/*
 * Closes the settings panel and its dimming layer, with input blocked for 0.3 seconds while they
 * hide.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingCloseClicked : Command {

  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    ui.dimming.Hide();
    ui.settingUI.Hide();
    DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
  }
}
