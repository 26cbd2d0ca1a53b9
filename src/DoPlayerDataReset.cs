/*
 * Replaces the player data with a new PlayerData, saves it, then deletes every key stored through
 * ObscuredPrefs.
 */
using UnityEngine;
using eDriven.Core.Events;
using CodeStage.AntiCheat.ObscuredTypes;
using DraronexFramework.MVC;

public class DoPlayerDataReset : DraronexFramework.MVC.Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData = new PlayerData();
        dataManager.SaveData();
        ObscuredPrefs.DeleteAll();
    }
}
