/*
 * In-game HUD. PlayUI shows the running score, shows the best score with a crown in Normal mode,
 * and in other modes shows the score over the challenge target, fading in and out through its
 * Alpha. LifeIndicator drives a heart image whose fill follows FillRate, plus a remaining-time
 * label that pulses between highlightColor and white once the fill drops below half.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class LifeIndicator : MonoBehaviour {

    public Image heartImage;
    public TextMeshProUGUI remainTimeText;
    public Color highlightColor;

    float fillRate;
    float elapsedTime;
    int currentRemainTime;

    // Use this for initialization
    void Start () {
        this.fillRate = 1.0f;
        this.currentRemainTime = 0;
    }

    // Update is called once per frame
    void Update () {
        this.elapsedTime += Time.deltaTime;
        // Adding the missing fill every frame makes the pulse speed up as the heart empties: at a
        // fill of 0.2 the phase gains an extra 0.8 per frame.
        this.elapsedTime += (1.0f - FillRate);
        // The pulse runs only strictly between 0 and 0.5; an empty heart, or one at least half
        // full, keeps plain white text.
        if (this.FillRate < 0.5f && this.FillRate > 0) {
            // Maps the sine from -1..1 into 0..1 for Lerp, so 0 gives highlightColor and 1 gives
            // white.
            float rate = Mathf.Sin (this.elapsedTime) / 2.0f + 0.5f;
            this.remainTimeText.color = Color.Lerp (this.highlightColor, Color.white, rate);
        } else {
            this.remainTimeText.color = Color.white;
        }
    }

    public float FillRate {
        get { 
            return fillRate; 
        }
        set { 
            fillRate = value;
            // Values are clamped to 0..1 before they reach the image; for example, 1.3 becomes 1.
            if (fillRate < 0) {
                fillRate = 0;
            }
            if (fillRate > 1) {
                fillRate = 1;
            }
            heartImage.fillAmount = FillRate; 
        }
    }

    public int RemainTime {
        set {
            // Skips rebuilding the text when the value is unchanged; because the cached value
            // starts at 0, setting 0 first leaves the label as authored.
            if (currentRemainTime == value) {
                return;
            }
            this.currentRemainTime = value;

            this.remainTimeText.text = value.ToString ();
        }
    }
}

public class PlayUI : UIComponent {

    public TextMeshProUGUI currentScore;
    public Image crown;
    public TextMeshProUGUI bestScore;
    public LifeIndicator lifeIndicator;

    public override void Start () {
        this.HideBestScore ();
    }

    /// <summary>
    /// The best score and crown appear only in Normal mode. The score is then reset to 1.
    /// </summary>
    public void Show () {
        if (GameController.Instance.dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal) {
            bestScore.gameObject.SetActive (true);
            crown.gameObject.SetActive (true);
        } else {
            bestScore.gameObject.SetActive (false);
            crown.gameObject.SetActive (false);
        }
        this.SetScore (1);
        DOTween.To (() => this.Alpha, (x) => this.Alpha = x, 1, 0.5f);
    }

    public void Hide () {
        
        DOTween.To (() => this.Alpha, (x) => this.Alpha = x, 0, 0.3f);
    }

    public void ShowBestScore () {
        this.crown.gameObject.SetActive (true);
        this.bestScore.gameObject.SetActive (true);
    }

    public void HideBestScore () {
        this.crown.gameObject.SetActive (false);
        this.bestScore.gameObject.SetActive (false);
    }

    public void SetScore (int score) {
        // On every update the score pops to 1.2x and eases back to 1 over 0.2 s.
        this.currentScore.rectTransform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
        this.currentScore.rectTransform.DOScale (1f, 0.2f).SetEase (Ease.OutSine);
        if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal) {
            this.currentScore.text = score.ToString ();
        } else {
            // Outside Normal mode the score shows as "score / challengeScore". The font tag has to
            // match a TextMesh Pro font asset name.
            this.currentScore.text = score.ToString () + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
        }
    }
}
