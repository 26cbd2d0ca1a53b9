/*
 * Grants the Facebook-reward theme. It scrolls home to the first theme whose purchase type is
 * Facebook, and 0.1 seconds later dispatches OnThemePurchased with whatever theme is then current.
 */
using UnityEngine;
using UnityEngine.UI;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;
using YCoolSDK.Channel;

public class OnUnderBannerFacebookClicked : Command
{

    public UI ui;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        // Only the first Facebook theme is selected. If there is none, home stays where it was and
        // the purchase still goes to the current theme.
        for (int i = 0; i < dataManager.themeDatas.Length; i++)
        {
            if (dataManager.themeDatas[i].purchaseType == PurchaseType.Facebook)
            {
                ui.homeUI.MoveTo(i);
                break;
            }
        }
        DelayedCaller.DelayedCall(0.1f, delegate
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", GameController.Instance.CurrentTheme));
        });

    }
}
