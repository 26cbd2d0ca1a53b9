/*
 * Execute is empty, so dispatching this command has no effect.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnPlayerDataSaved : Command {

  public DataManager dataManager;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    
  }
}
