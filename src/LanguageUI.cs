/*
 * Language-selection panel: each LanguageUIButton click stores the chosen language in the player
 * data, marks it as user-chosen, refreshes this panel's texts and button colours, dispatches
 * ON_LANGUAGE_CHANGED and then saves. The close button only dispatches ON_LANGUAGE_CLOSE_CLICKED,
 * so hiding is left to whoever handles that event. Show repaints the texts and the highlight
 * before sliding in, so the panel reflects the current language each time it opens.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class LanguageUI : UIComponent {

    public const string ON_LANGUAGE_CHANGED = "OnLanguageChanged";
    public const string ON_LANGUAGE_CLOSE_CLICKED = "OnLanguageCloseClicked";

    public CloseButton CloseButton;
    public TextMeshProUGUI Setting;
    public TextMeshProUGUI Language;
    public LanguageUIButton[] buttons;

    public override void Start () {
        base.Start ();

        foreach (LanguageUIButton button in buttons) {
            button.button.onClick.AddListener (delegate {
                // The language is written before ResetText and the event so that the refreshed
                // strings and any listeners see the new choice; saving comes last.
                dataManager.playerData.language = button.language;
                dataManager.playerData.languageChangedByUser = true;
                ResetText ();
                ResetColor ();
                DispatchEvent (new GamePlayEvent (ON_LANGUAGE_CHANGED));
                dataManager.SaveData ();
            });
        }

        CloseButton.button.onClick.AddListener (delegate {
            DispatchEvent (new GamePlayEvent (ON_LANGUAGE_CLOSE_CLICKED));
        });

        // Simplified Chinese is the default until the player picks a language.
        if (!dataManager.playerData.languageChangedByUser) {
            dataManager.playerData.language = GameLanguage.ChineseSimplified;
        }
    }

    public override void ResetText () {
        this.Setting.text = this.dataManager.gameTextData.Setting.Text;
        this.Language.text = "- " + this.dataManager.gameTextData.Language.Text + " -";
    }

    public void ResetColor () {
        foreach (LanguageUIButton button in buttons) {
            // The button whose language matches gets a pink face with white text; every other
            // button gets a white face with grey text.
            if (button.language == dataManager.playerData.language) {
                button.ButtonColor = ColorExtension.HexToColor ("#ff5d8f");
                button.TextColor = Color.white;
            } else {
                button.ButtonColor = Color.white;
                button.TextColor = ColorExtension.HexToColor ("#565656");
            }
        }
    }

    public void Show () {
        this.ResetText ();
        this.ResetColor ();
        // Snaps the panel 600 units up at once, then drops it back to 0 with an overshooting
        // OutBack ease while it fades in.
        this.GetComponent<RectTransform> ().DOLocalMoveY (600, 0);
        this.DoAlpha (1, 0.3f).SetEase (Ease.OutSine);
        this.GetComponent<RectTransform> ().DOLocalMoveY (0, 0.6f).SetEase (Ease.OutBack);
    }

    public void Hide () {
        this.GetComponent<RectTransform> ().DOLocalMoveY (600, 0.5f).SetEase (Ease.InBack);
        this.DoAlpha (0, 0.5f).SetEase (Ease.OutSine);
    }
}
