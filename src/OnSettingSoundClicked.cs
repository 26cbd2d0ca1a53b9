using UnityEngine;
using DraronexFramework.MVC;

public class OnSettingSoundClicked : Command
{
    public DataManager dataManager;
    public UI ui;

    /// <summary>
    /// Turns the sound on or off, keeps it in the save and shows the new state on the panel.
    /// </summary>
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData.sound = !dataManager.playerData.sound;
        AudioListener.pause = !dataManager.playerData.sound;
        dataManager.SaveData();
        ui.settingUI.ResetText();
    }
}
