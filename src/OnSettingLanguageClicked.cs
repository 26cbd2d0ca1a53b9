/*
 * Swaps settings for the language picker. Settings hide, the picker shows after 0.3 seconds, and
 * input is unblocked at 0.6 seconds.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnSettingLanguageClicked : Command {

  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    ui.settingUI.Hide();
    DelayedCaller.DelayedCall(0.3f, delegate
    {
      ui.languageUI.Show();
    });
    DelayedCaller.DelayedCall(0.6f, ui.DisBlock);
  }
}
