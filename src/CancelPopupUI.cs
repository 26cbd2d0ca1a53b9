using System;

/// <summary>
/// Two-button popup. Cancel hides the popup itself before calling its handler; the confirm
/// handler hides whatever it needs.
/// </summary>
public class CancelPopupUI : ConfirmPopupUI
{
    public UITextButton cancelButton;
    public Action OnCancelClicked;

    public override void Start()
    {
        base.Start();

        cancelButton.button.onClick.AddListener(() =>
        {
            soundEffector.PlaySound("Click");
            Hide();
            if (OnCancelClicked != null)
            {
                OnCancelClicked();
            }
        });
    }

    public override void ResetText()
    {
        base.ResetText();
        cancelButton.text.text = dataManager.gameTextData.Cancel.Text;
    }
}
