/*
 * End-of-round screen with three layouts. In Normal mode it shows the score with either the record
 * and crown or a blinking New Record. On challenge success or failure it shows the score over
 * challengeScore, with a white or pink trophy and a blinking message. A click on tapListener
 * dispatches DoRestartGame, the score button dispatches ON_RESULT_SCORE_CLICKED, and the free-gift
 * button plays a rewarded ad before dispatching ON_FREE_GIFT_CLICKED. Start builds the endless
 * bobbing and blinking tweens once, and the Show methods only choose which pieces are active
 * before fading the panel in from 0.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class ResultUI : UIComponent {

    public const string ON_RESULT_SCORE_CLICKED = "OnResultScoreClicked";
    public const string ON_FREE_GIFT_CLICKED = "OnFreeGiftClicked";

    public UIButton ScoreButton;
    public UIButton FreeGiftButton;

    public Image FreeGift;
    public Image Crown;
    public TextMeshProUGUI BestScore;
    public TextMeshProUGUI CurrentScore;
    public TextMeshProUGUI NewRecord;
    public TextMeshProUGUI TapToRestart;
    public Image trophy;
    public TextMeshProUGUI successText;
    public TextMeshProUGUI failText;
    public Button tapListener;
    public RectTransform squareBannerGuideLower;
    public RectTransform squareBannerGuideAbove;

    public override void Start () {
        base.Start ();
        CurrentScore.text = "0";
        BestScore.text = "0";

        tapListener.onClick.AddListener (delegate {
            this.DispatchEvent (new GamePlayEvent ("DoRestartGame"));
        });

        ScoreButton.button.onClick.AddListener (delegate {
            DispatchEvent (new GamePlayEvent (ON_RESULT_SCORE_CLICKED));
        });

        FreeGiftButton.button.onClick.AddListener (delegate {
            // The gift event is raised only from the callback handed to the ad manager, not
            // directly by the click.
            ADSManager._instance.ShowRewardedVideo ("6", delegate {
                DispatchEvent (new GamePlayEvent (ON_FREE_GIFT_CLICKED));
            });
        });

        // Shifts the gift down 6 units once, then loops a relative +12 move back and forth, so it
        // bobs between 6 below and 6 above its placed position.
        this.FreeGift.rectTransform.DOLocalMoveY (-6, 0).SetRelative ();
        this.FreeGift.rectTransform.DOLocalMoveY (12, 0.3f).SetRelative ().SetLoops (-1, LoopType.Yoyo).SetEase (Ease.InOutSine);

        // Each blink sequence hides its text at once, waits 0.1 s and shows it again, looping
        // without end; the Show methods decide which of these texts is active.
        var newRecord_seq = DOTween.Sequence ().SetLoops (-1, LoopType.Yoyo);
        newRecord_seq.Append (this.NewRecord.DOFade (0, 0));
        newRecord_seq.AppendInterval (0.1f);
        newRecord_seq.Append (this.NewRecord.DOFade (1, 0));

        var succeed_seq = DOTween.Sequence ().SetLoops (-1, LoopType.Yoyo);
        succeed_seq.Append (this.successText.DOFade (0, 0));
        succeed_seq.AppendInterval (0.1f);
        succeed_seq.Append (this.successText.DOFade (1, 0));

        var failed_seq = DOTween.Sequence ().SetLoops (-1, LoopType.Yoyo);
        failed_seq.Append (this.failText.DOFade (0, 0));
        failed_seq.AppendInterval (0.1f);
        failed_seq.Append (this.failText.DOFade (1, 0));

        ScoreButton.gameObject.SetActive (false);
    }

    public override void ResetText () {
        this.NewRecord.text = dataManager.gameTextData.NewRecord.Text;
        this.TapToRestart.text = dataManager.gameTextData.TapToRestart.Text;
        this.successText.text = dataManager.gameTextData.Success.Text;
        this.failText.text = dataManager.gameTextData.Fail.Text;
    }

    public void ShowFreeGift () {
        FreeGiftButton.gameObject.SetActive (true);
    }

    public void HideFreeGift () {
        FreeGiftButton.gameObject.SetActive (false);
    }

    public void ShowNormalSucceed (int bestScore, int currentScore) {
        ResetText ();
        this.successText.gameObject.SetActive (false);
        this.failText.gameObject.SetActive (false);
        this.trophy.gameObject.SetActive (false);
        this.BestScore.text = dataManager.gameTextData.Record.Text + " " + bestScore.ToString ();
        this.CurrentScore.text = currentScore.ToString ();
        // Only a strictly higher current score counts as a new record. Best 10 with current 12
        // shows New Record and hides the crown and record line, while 10 with 10 keeps the crown
        // and the record line.
        if (currentScore > bestScore) {
            this.NewRecord.gameObject.SetActive (true);
            this.Crown.gameObject.SetActive (false);
            this.BestScore.gameObject.SetActive (false);
        } else {
            this.NewRecord.gameObject.SetActive (false);
            this.Crown.gameObject.SetActive (true);
            this.BestScore.gameObject.SetActive (true);
        }

        // Alpha is reset to 0 first so the panel fades in from fully transparent even if an
        // earlier fade stopped partway.
        this.Alpha = 0;
        this.DoAlpha (1, 0.5f).SetEase (Ease.OutSine);
    }

    public void ShowChallengeSucceed (int score) {
        // The score is white here and pink on failure, followed by the same small bold "/
        // challengeScore" markup that PlayUI uses; its font tag must name an existing TextMesh Pro
        // font asset.
        this.CurrentScore.text = "<color=#ffffff>" + score.ToString () + "</color>" + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
        this.successText.gameObject.SetActive (true);
        this.failText.gameObject.SetActive (false);
        this.trophy.color = ColorExtension.HexToColor ("#ffffff");
        this.trophy.gameObject.SetActive (true);
        this.BestScore.gameObject.SetActive (false);
        this.NewRecord.gameObject.SetActive (false);
        this.Crown.gameObject.SetActive (false);

        this.Alpha = 0;
        this.DoAlpha (1, 0.5f).SetEase (Ease.OutSine);
    }

    public void ShowChallengeFailed (int score) {
        this.CurrentScore.text = "<color=#ff5d8f>" + score.ToString () + "</color>" + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
        this.successText.gameObject.SetActive (false);
        this.failText.gameObject.SetActive (true);
        this.trophy.color = ColorExtension.HexToColor ("#ff5d8f");
        this.trophy.gameObject.SetActive (true);
        this.BestScore.gameObject.SetActive (false);
        this.NewRecord.gameObject.SetActive (false);
        this.Crown.gameObject.SetActive (false);

        this.Alpha = 0;
        this.DoAlpha (1, 0.5f).SetEase (Ease.OutSine);
    }

    public void Hide () {
        this.DoAlpha (0, 0.5f).SetEase (Ease.OutSine);
    }
}
