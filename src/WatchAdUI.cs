/*
 * Drives a slide-in panel that offers a rewarded ad in two modes. In coin mode the play button
 * only dispatches ON_WATCH_AD_BUTTON_CLICKED for listeners to act on. In revival mode it shows
 * rewarded-video placement "5", and the callback hides the panel and runs an optional stored
 * action once. isRevivalPanel, set by whichever Show method ran last, selects the mode, and
 * watchAdResult holds the action.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using DraronexFramework.Events;
using DraronexFramework.Utils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GarleTraSDK.Channel;

public class WatchAdUI : UIComponent
{
    public const string ON_WATCH_AD_BUTTON_CLICKED = "OnWatchAdButtonClicked";

    public CloseButton CloseButton;
    /// <summary>
    /// Optional callback that runs after the close button has started hiding the panel.
    /// </summary>
    public System.Action OnCloseClicked;

    public UIButton PlayButton;

    public TextMeshProUGUI WatchAd;
    public TextMeshProUGUI CoinAmount;
    /// <summary>
    /// Selects what ButtonClick does: true after either ShowRevivalPanel overload, false after
    /// Show.
    /// </summary>
    private bool isRevivalPanel;
    Action watchAdResult;
    public override void Start()
    {
        base.Start();

        ResetText();

        PlayButton.button.onClick.AddListener(() =>
        {
            ButtonClick();
        });

        CloseButton.button.onClick.AddListener(() =>
        {
            Hide();

            if (OnCloseClicked != null)
            {
                OnCloseClicked();
            }
        });
    }

    public override void ResetText()
    {
        WatchAd.text = dataManager.gameTextData.WatchAd.Text;
    }

    /// <summary>
    /// Re-activates the "Plus" and "Coin" children beside CoinAmount, switches to coin mode and
    /// shows the amount. The zero-duration move to Y 600 places the panel above its spot, then the
    /// 0.6 OutBack move brings it to 0 while it fades in.
    /// </summary>
    public void Show(int coin)
    {
        Utils.Log("显示 WatchAdUI");
        Transform[] childs= CoinAmount.transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].name == "Plus" || childs[i].name == "Coin")
            {
                childs[i].gameObject.SetActive(true);
            }
        }

        isRevivalPanel = false;
        WatchAd.text = dataManager.gameTextData.WatchAd.Text;
        ResetText();
        CoinAmount.text = coin.ToString();

        this.GetComponent<RectTransform>().DOLocalMoveY(600f, 0f, false);

        DOTweenShortcut.DoAlpha(this, 1f, 0.3f, false).SetEase(Ease.InOutSine);
        this.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.6f, false).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Reverses Show by sliding up to Y 600 with InBack and fading out over 0.5.
    /// </summary>
    public void Hide()
    {
        this.GetComponent<RectTransform>().DOLocalMoveY(600f, 0.5f, false).SetEase(Ease.InBack);
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f, false).SetEase(Ease.InOutSine);
    }
    /// <summary>
    /// Revival mode with no follow-up: watchAdResult is cleared, so a rewarded ad shown from here
    /// only hides the panel.
    /// </summary>
    public void ShowRevivalPanel(string _str)
    {
        Transform[] childs = CoinAmount.transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].name == "Plus" || childs[i].name == "Coin")
            {
                childs[i].gameObject.SetActive(true);
            }
        }

        isRevivalPanel = true;
        watchAdResult = null;
        WatchAd.text = "观看广告复活" ;
        CoinAmount.text = "观看";

        this.GetComponent<RectTransform>().DOLocalMoveY(600f, 0f, false);

        DOTweenShortcut.DoAlpha(this, 1f, 0.3f, false).SetEase(Ease.InOutSine);
        this.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.6f, false).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Hides the panel, runs the stored action and clears it, so any later call only hides the
    /// panel.
    /// </summary>
    public void WatchAdResult()
    {
        Utils.Log("复活");
        Hide();
        if (watchAdResult != null)
        {
            watchAdResult();
        }
        watchAdResult = null;

    }

    /// <summary>
    /// Stores the action for WatchAdResult and deactivates the "Plus" and "Coin" children, because
    /// this mode shows no coin amount.
    /// </summary>
    public void ShowRevivalPanel(string _str,Action _action)
    {
        watchAdResult = _action;

        isRevivalPanel = true;
        WatchAd.text = "观看广告继续";
        CoinAmount.text = "观看";
        Transform[] childs = CoinAmount.transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].name == "Plus" || childs[i].name == "Coin")
            {
                childs[i].gameObject.SetActive(false);
            }
        }

        this.GetComponent<RectTransform>().DOLocalMoveY(600f, 0f, false);

        DOTweenShortcut.DoAlpha(this, 1f, 0.3f, false).SetEase(Ease.InOutSine);
        this.GetComponent<RectTransform>().DOLocalMoveY(0f, 0.6f, false).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// In revival mode this shows a rewarded video and calls WatchAdResult from its callback. In
    /// coin mode the ad flow is left to whatever handles the dispatched event.
    /// </summary>
    void ButtonClick()
    {
        if (isRevivalPanel)
        {
            ADSManager._instance.ShowRewardedVideo("5", () =>
            {
                WatchAdResult();
            });
        }
        else
        {
            DispatchEvent(new GamePlayEvent(ON_WATCH_AD_BUTTON_CLICKED));
        }
    }
}
