/*
 * Dispatches DoPlayerDataReset and then quits the application. Unity ignores Application.Quit in
 * the editor.
 */
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnSettingResetClicked : Command
{

    public DataManager dataManager;
    public UI ui;

    public override void Execute(Event evt)
    {
        CommandManager.DispatchEvent(new GamePlayEvent("DoPlayerDataReset"));
        UnityEngine.Application.Quit();
    }
}
