/*
 * Sets the UI holder's offsets back to zero on both edges, then asks the ads manager to destroy
 * the banner.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class DoHideBanner : DraronexFramework.MVC.Command
{
    public ADSManager adsManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.holder.offsetMin = new Vector2(0, 0);
        ui.holder.offsetMax = new Vector2(0, 0);

        adsManager.DestroyBanner();
    }
}
