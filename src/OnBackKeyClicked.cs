/*
 * Handles the back key by closing the topmost visible overlay, asking to quit on the home screen,
 * or toggling pause during play. An overlay counts as visible only when its Alpha is exactly 1.
 * Branches are tested in a fixed priority order, so only the first match acts. Nothing happens
 * while the UI is blocked.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;

public class OnBackKeyClicked : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public SoundEffector soundEffector;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if (ui.IsBlocked) return;

        if (ui.confirmPopupUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click");
            ui.popupDimming.Hide();
            ui.confirmPopupUI.Hide();

            // The stored confirm callback runs after the popup is hidden, and only if one was set.
            if (ui.confirmPopupUI.OnConfirmClicked != null)
            {
                ui.confirmPopupUI.OnConfirmClicked();
            }
        }
        else if (ui.cancelPopupUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click");
            ui.popupDimming.Hide();
            ui.cancelPopupUI.Hide();

            // For the quit popup shown below, this callback hides the dimming again, which has
            // already been hidden here.
            if (ui.cancelPopupUI.OnCancelClicked != null)
            {
                ui.cancelPopupUI.OnCancelClicked();
            }
        }
        else if (ui.languageUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click");
            CommandManager.DispatchEvent(new GamePlayEvent("OnLanguageCloseClicked"));
        }
        else if (ui.settingUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click");
            CommandManager.DispatchEvent(new GamePlayEvent("OnSettingCloseClicked"));
        }
        else if (ui.challengeUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click");
            CommandManager.DispatchEvent(new GamePlayEvent("OnChallengeCloseClicked"));
        }
        else if(gameController.CurrentPhase == GamePhase.Home)
        {
            soundEffector.PlaySound("Click");
            ui.popupDimming.Show();

            ui.cancelPopupUI.Show(gameController.dataManager.gameTextData.Quit.Text);
            // Both callbacks are reassigned on each show, so the quit popup's buttons quit the app
            // or only remove the dimming.
            ui.cancelPopupUI.OnConfirmClicked = () =>
            {
                Application.Quit();
            };
            ui.cancelPopupUI.OnCancelClicked = () =>
            {
                ui.popupDimming.Hide();
            };
        }
        else if(gameController.IsPaused)
        {
            gameController.ui.pauseUI.Alpha = 0;
            gameController.Resume();
        }
        else if(gameController.CurrentPhase == GamePhase.Inserting || gameController.CurrentPhase == GamePhase.Failed
            || gameController.CurrentPhase == GamePhase.Moving || gameController.CurrentPhase == GamePhase.Waiting
            || gameController.CurrentPhase == GamePhase.Starting || gameController.CurrentPhase == GamePhase.Tutorial)
        {
            ui.pauseUI.Alpha = 1;
            gameController.Pause();
        }
    }
}
