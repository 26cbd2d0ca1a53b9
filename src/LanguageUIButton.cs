/*
 * A single language option that plays a click sound and a press bounce when tapped, and exposes
 * its background and label colours so LanguageUI can mark the selected language.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class LanguageUIButton : MonoBehaviour {

    public GameLanguage language;
    public TextMeshProUGUI text;
    public Button button;
    public SoundEffector soundEffector;

    void Start () {
        button.onClick.AddListener (delegate {
            this.soundEffector.PlaySound ("Click", 1f, 1f);
            // From() makes the scale start at 0.9 and return to its current value over 0.2 s.
            this.GetComponent<RectTransform> ().DOScale (0.9f, 0.2f).From ().SetEase (Ease.OutSine);
        });

        this.button.gameObject.SetActive (true);
    }

    public Color ButtonColor {
        get {
            return this.GetComponent<Image> ().color;
        }

        set {
            this.GetComponent<Image> ().color = value;
        }
    }

    public Color TextColor {
        get {
            return this.text.color;
        }

        set {
            this.text.color = value;
        }
    }
}
