using System;
using DG.Tweening;
using TMPro;

/// <summary>
/// One-button popup. The confirm handler, set by whoever opens it, hides the popup and its
/// dimming.
/// </summary>
public class ConfirmPopupUI : UIComponent
{
    public TextMeshProUGUI message;
    public UITextButton confirmButton;
    public Action OnConfirmClicked;

    public override void Start()
    {
        base.Start();
        ResetText();

        confirmButton.button.onClick.AddListener(() =>
        {
            soundEffector.PlaySound("Click");
            if (OnConfirmClicked != null)
            {
                OnConfirmClicked();
            }
        });
    }

    public override void ResetText()
    {
        confirmButton.text.text = dataManager.gameTextData.Confirm.Text;
    }

    /// <summary>
    /// Ends at alpha exactly 1, which is what the back key looks for.
    /// </summary>
    public void Show(string text)
    {
        ResetText();
        message.text = text;
        DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
    }

    public void Hide()
    {
        DoAlpha(0, 0.3f).SetEase(Ease.OutSine);
    }
}
