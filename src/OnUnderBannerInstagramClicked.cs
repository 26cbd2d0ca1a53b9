/*
 * Blocks the UI and moves the home screen to the first Instagram-type theme. Then, 0.1 s later, it
 * dispatches OnThemePurchased with the current theme. With no Instagram theme there is no move,
 * but the event still goes out.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnUnderBannerInstagramClicked : Command
{

    public UI ui;
    public DataManager dataManager;

    /// <summary>
    /// Same as the Facebook variant, but looks for the first Instagram theme.
    /// </summary>
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        for (int i = 0; i < dataManager.themeDatas.Length; i++)
        {
            if (dataManager.themeDatas[i].purchaseType == PurchaseType.Instagram)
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
