/*
 * Opens the challenge screen from home, with input blocked for half a second while it shows.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnHomeChallengeClicked : Command {

  public GameController gameController;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    ui.Block();
    ui.challengeUI.Show();
    DelayedCaller.DelayedCall(0.5f, delegate
    {
       ui.DisBlock(); 
    });
  }
}
