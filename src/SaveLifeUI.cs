/*
 * Countdown panel with a watch-ad button that dispatches ON_SAVELIFE_WATCHAD_CLICKED. The count
 * ticks down once per second with a sound and a diamond pulse. When the count runs out or skip is
 * pressed, Finish dispatches DoShowResult. Timing runs through DelayedCaller keyed on this
 * component, and Show, NextCount, Finish and Hide each cancel its pending calls.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using DraronexFramework.Utils;

public class SaveLifeUI : UIComponent {

    public const string ON_SAVELIFE_WATCHAD_CLICKED = "OnSavelifeWatchadClicked";
    public ADSManager adsManager;
    public TextMeshProUGUI Count;
    public TextMeshProUGUI WatchAd;
    public TextMeshProUGUI TapToExit;
    public Image Diamond;
    public Image DiamondFill;
    public Image DiamondLeft;
    public Image DiamondRight;
    public Button WatchAdButton;
    public Button skipButton;
    int currentCount;
    Vector3 defaultDiamondFillScale;

    public override void Start () {
        base.Start ();
        // Captured once so that each tick restarts the fill pulse from the authored scale instead
        // of compounding the 1.35x growth.
        this.defaultDiamondFillScale = DiamondFill.rectTransform.localScale;
        WatchAdButton.onClick.AddListener (OnWatchAdButtonClicked);
        skipButton.onClick.AddListener (OnSkipButtonClicked);
    }

    public override void ResetText () {
        this.WatchAd.text = dataManager.gameTextData.SaveLife.Text + "  <sprite=4>";
        this.TapToExit.text = dataManager.gameTextData.TapToExit.Text;
    }

    public void OnWatchAdButtonClicked () {
        WatchAdButton.GetComponent<RectTransform> ().DOScale (0.9f, 0.3f).From ().SetEase (Ease.OutSine);
        DispatchEvent (new GamePlayEvent (ON_SAVELIFE_WATCHAD_CLICKED));
    }

    public void OnSkipButtonClicked () {
        Finish ();
    }

    public void Show () {
        DelayedCaller.KillOf (this);
        ResetText ();
        // Starts at 6 because NextCount decrements before displaying, so the first number shown
        // right away is 5.
        currentCount = 6;
        DoAlpha (1, 0.5f);
        NextCount ();
        DelayedCaller.DelayedCall (this, 1.0f, NextCount);
    }

    public void NextCount () {
        DelayedCaller.KillOf (this);
        this.soundEffector.PlaySound ("Count", 1f, 1f);
        MoveDiamond ();

        this.DiamondFill.DOFade (1, 0);
        this.DiamondFill.DOFade (0, 0.5f).SetEase (Ease.OutSine);
        this.DiamondFill.rectTransform.localScale = this.defaultDiamondFillScale;
        this.DiamondFill.rectTransform.DOScale (this.defaultDiamondFillScale * 1.35f, 0.5f).SetEase (Ease.Linear);

        currentCount--;
        Count.text = currentCount.ToString ();
        // Trace from 6: the ticks show 5, 4, 3, 2 and 1. After 1 the count is no longer above 1,
        // so Finish is scheduled one second later instead of another tick.
        if (currentCount > 1) {
            DelayedCaller.DelayedCall (this, 1.0f, NextCount);
        } else {
            DelayedCaller.DelayedCall (this, 1.0f, Finish);
        }
    }

    public void Finish () {
        DelayedCaller.KillOf (this);
        this.DispatchEvent (new GamePlayEvent ("DoShowResult"));
    }

    public void MoveDiamond () {
        this.DiamondLeft.DOFade (0, 0);
        this.DiamondRight.DOFade (0, 0);
        this.DiamondLeft.DOFade (0.3f, 0.5f);
        this.DiamondRight.DOFade (0.3f, 0.5f);
        // The side diamonds snap to ±255 while invisible, then slide in to the centre over 1 s
        // while fading to 0.3, matching the one-second tick.
        this.DiamondLeft.rectTransform.DOLocalMoveX (-255, 0);
        this.DiamondRight.rectTransform.DOLocalMoveX (255, 0);
        this.DiamondLeft.rectTransform.DOLocalMoveX (0, 1).SetEase (Ease.Linear);
        this.DiamondRight.rectTransform.DOLocalMoveX (0, 1).SetEase (Ease.Linear);
    }

    public void Hide () {
        this.DoAlpha (0, 0.5f);
        DelayedCaller.KillOf (this);
    }
}
