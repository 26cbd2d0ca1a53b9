/*
 * Closes the language picker and returns to settings. Settings reappear after 0.5 seconds, and
 * input stays blocked until 0.8 seconds.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnLanguageCloseClicked : Command {

  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    ui.languageUI.Hide();
    DelayedCaller.DelayedCall(0.5f, delegate
    {
      ui.settingUI.Show();
    });
    DelayedCaller.DelayedCall(0.8f, ui.DisBlock);
  }
}
