/*
 * Raises the UI holder's bottom edge by 100 units and keeps the top at zero, then asks the ads
 * manager to show the banner.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class DoShowBanner : DraronexFramework.MVC.Command
{
    public ADSManager adsManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.holder.offsetMin = new Vector2(0, 100);
        ui.holder.offsetMax = new Vector2(0, 0);

        adsManager.ShowBanner();
    }
}
