/*
 * Shows one promotional button at a time beneath the game and wires each button to its action:
 * rewarded videos, sharing, opening social or store links, or buying the no-ads products. Each
 * Show* method re-enables the panel, deactivates every button, activates at most one, refreshes
 * the texts and fades in. Most click handlers lock the global UI through
 * GameController.Instance.ui, act inside a DelayedCaller call, then unlock it and grant coins
 * through an "OnCoinReceived" GamePlayEvent. Rewards that can be claimed once also call Block to
 * make this panel non-interactive. The handlers exist only after Start has run.
 */
using UnityEngine;
using DraronexFramework.Utils;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DraronexFramework.Events;
using GameAnalyticsSDK;
using GarleTraSDK.Channel;

public class UnderBannerUI : UIComponent
{
    /// <summary>
    /// Names carried by the GamePlayEvent that the Facebook and Instagram handlers dispatch from
    /// their rewarded-video callbacks.
    /// </summary>
    public const string ON_UNDERBANNER_FACEBOOK_CLICKED = "OnUnderBannerFacebookClicked";
    public const string ON_UNDERBANNER_INSTAGRAM_CLICKED = "OnUnderBannerInstagramClicked";

    /// <summary>
    /// The click handlers use these: shareManager for sharing, iapManager for no-ads purchases,
    /// adsManager for rewarded videos. None is null-checked.
    /// </summary>
    public ShareManager shareManager;
    public IAPManager iapManager;
    public ADSManager adsManager;

    public UnderBannerButton underBannerFacebook;
    public UnderBannerButton underBannerInstagram;
    public UnderBannerButton underBannerShare;
    public UnderBannerButton underBannerShareNoReward;
    public UnderBannerButton underBannerLike;
    public UnderBannerButton underBannerReview;
    public UnderBannerButton underBannerNoAds;
    public UnderBannerButton underBannerNoAdsSale;
    public UnderBannerButton underBannerRewardAds;

    /// <summary>
    /// Despite its name, this always clears every banner and shows only the reward-ads button; no
    /// random choice is made.
    /// </summary>
    public void ShowRandom()
    {
        HideAll();

        ShowRewardAds();
    }

    /// <summary>
    /// Only this panel's CanvasGroup is made non-interactive, separate from the global
    /// GameController.Instance.ui lock. Disblock or any Show* method undoes it.
    /// </summary>
    public void Block()
    {
        canvasGroup.interactable = false;
    }

    public void Disblock()
    {
        canvasGroup.interactable = true;
    }

    /// <summary>
    /// Fills the button labels and replaces each "&lt;coin&gt;" placeholder with its configured
    /// amount. For example, with rewardShareCoin 50, "Share for &lt;coin&gt;" becomes "Share for
    /// 50". The Facebook and Instagram labels are found by child name, so renaming those children
    /// makes Find return null and this method throw.
    /// </summary>
    public override void ResetText()
    {
        underBannerFacebook.transform.Find("FreeCharacterText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.FreeCharacter.Text;
        // This label and the NoAdsSale label use fixed literal text rather than gameTextData.
        underBannerFacebook.transform.Find("LikeText").GetComponent<TextMeshProUGUI>().text = "观看广告";
        underBannerInstagram.transform.Find("FreeCharacterText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.FreeCharacter.Text;
        underBannerInstagram.transform.Find("LikeText").GetComponent<TextMeshProUGUI>().text = "观看广告";

        underBannerShare.Text.text = dataManager.gameTextData.UnderBannerShare.Text.Replace("<coin>", dataManager.configurationData.rewardShareCoin.ToString());
        underBannerShareNoReward.Text.text = dataManager.gameTextData.UnderBannerShareNoReward.Text;
        underBannerLike.Text.text = dataManager.gameTextData.UnderBannerLike.Text.Replace("<coin>", dataManager.configurationData.rewardLikeCoin.ToString());
        underBannerReview.Text.text = dataManager.gameTextData.UnderBannerReview.Text.Replace("<coin>", dataManager.configurationData.rewardReviewCoin.ToString());
        underBannerNoAds.Text.text = dataManager.gameTextData.UnderBannerNoAds.Text;
        underBannerNoAdsSale.Text.text = "观看广告,金币X2";
        underBannerRewardAds.Text.text = dataManager.gameTextData.UnderBannerRewardAds.Text.Replace("<coin>", dataManager.configurationData.bannerRewardAdCoin.ToString());
    }

    /// <summary>
    /// Start assigns each button's OnUnderBannerClicked. Assignment replaces any earlier handler
    /// rather than adding another, so no button ends up with duplicate handlers.
    /// </summary>
    public override void Start()
    {
        base.Start();

        HideAll();

        // The Facebook and Instagram banners act only after the callback for rewarded-video
        // placement "1" or "2" runs. The design event and the GamePlayEvent are then sent through
        // DelayedCaller with the arguments 0.2 and 1.
        underBannerFacebook.OnUnderBannerClicked = () =>
        {
            adsManager.ShowRewardedVideo("1", () =>
            {
                DelayedCaller.DelayedCall(0.2f, () =>
                {
                    GameAnalytics.NewDesignEvent("Banner:Facebook");
                });
                DelayedCaller.DelayedCall(1f, () =>
                {
                    DispatchEvent(new GamePlayEvent(ON_UNDERBANNER_FACEBOOK_CLICKED));
                    DelayedCaller.DelayedCall(0.5f, () =>
                    {

                    });
                });
            });

        };

        underBannerInstagram.OnUnderBannerClicked = () =>
        {
            adsManager.ShowRewardedVideo("2", () =>
            {

                DelayedCaller.DelayedCall(0.2f, () =>
                {
                    GameAnalytics.NewDesignEvent("Banner:Instagram");
                    // Only the Instagram path calls Block, so its panel stays non-interactive
                    // until the next Show* call.
                    Block();
                });
                DelayedCaller.DelayedCall(1f, () =>
                {
                    DispatchEvent(new GamePlayEvent(ON_UNDERBANNER_INSTAGRAM_CLICKED));
                    DelayedCaller.DelayedCall(0.5f, () =>
                    {

                    });
                });
            });
        };

        // Share locks the global UI first. The 1-second call then unlocks it and grants
        // rewardShareCoin, and that reward does not depend on any result from shareManager.
        underBannerShare.OnUnderBannerClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                shareManager.Share("OMG! I scored " + GameController.Instance.CurrentScore + " points in #Fit ! Can you beat my score?" + GameController.Instance.dataManager.configurationData.storeLink);

                Block();
            });

            DelayedCaller.DelayedCall(1f, () =>
            {
                GameController.Instance.ui.DisBlock();

                DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardShareCoin));
            });
        };

        // The promotion-shot share grants no coins and never calls Block, so the panel stays
        // clickable afterwards.
        underBannerShareNoReward.OnUnderBannerClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameAnalytics.NewDesignEvent("Banner:Share");
                shareManager.SharePromotionShot("Fit shapes and collect characters. " + GameController.Instance.dataManager.configurationData.storeLink);
            });

            DelayedCaller.DelayedCall(1f, () =>
            {
                GameController.Instance.ui.DisBlock();
            });
        };

        // Like opens facebookLink. The 1-second call then grants rewardLikeCoin and sets
        // likeRewarded before SaveData, so the saved data includes the flag.
        underBannerLike.OnUnderBannerClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameAnalytics.NewDesignEvent("Banner:Like");
                Application.OpenURL(dataManager.configurationData.facebookLink);
                Block();
            });

            DelayedCaller.DelayedCall(1f, () =>
            {
                DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardLikeCoin));

                GameController.Instance.ui.DisBlock();

                dataManager.playerData.likeRewarded = true;
                dataManager.SaveData();
            });
        };

        underBannerReview.OnUnderBannerClicked = () =>
        {
            GameController.Instance.ui.Block();
            // Unlike the Like handler, this reward call is nested inside the 0.2 callback, so it
            // is scheduled only after the store link opens. Block runs right after scheduling,
            // before the reward fires.
            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameAnalytics.NewDesignEvent("Banner:Review");
                Application.OpenURL(dataManager.configurationData.reviewPlayStoreLink);
                DelayedCaller.DelayedCall(1f, () =>
                {
                    DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardReviewCoin));

                    GameController.Instance.ui.DisBlock();

                    dataManager.playerData.reviewRewarded = true;
                    dataManager.SaveData();
                });
                Block();
            });
        };

        // When the player already owns no-ads, this returns before locking anything, so clicks
        // after a purchase are ignored.
        underBannerNoAds.OnUnderBannerClicked = () =>
        {
            if (dataManager.playerData.noads == true)
            {
                return;
            }

            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameAnalytics.NewDesignEvent("Banner:NoAds");

                // The purchase callbacks are assigned fresh here, replacing whatever the previous
                // purchase flow set, and must be in place before PurchaseProduct. Both paths
                // unlock the global UI; only success sets noads, saves and calls Block.
                iapManager.OnPurchaseSucceed = () =>
                {
                    GameController.Instance.ui.DisBlock();

                    dataManager.playerData.noads = true;
                    dataManager.SaveData();

                    Block();
                };

                iapManager.OnPurchaseFail = () =>
                {
                    GameController.Instance.ui.DisBlock();
                };

                iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
            });
        };
        // This follows the same flow as NoAds but buys NO_ADS_SALE. Both buttons check and set the
        // same noads flag, so buying either one makes both handlers return early.
        underBannerNoAdsSale.OnUnderBannerClicked = () =>
        {
            if (dataManager.playerData.noads == true)
            {
                return;
            }

            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameAnalytics.NewDesignEvent("Banner:NoAdsSale");

                iapManager.OnPurchaseSucceed = () =>
                {
                    GameController.Instance.ui.DisBlock();

                    dataManager.playerData.noads = true;
                    dataManager.SaveData();

                    Block();
                };

                iapManager.OnPurchaseFail = () =>
                {
                    GameController.Instance.ui.DisBlock();
                };

                iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS_SALE));
            });
        };


        // The game is paused before the ad, and only OnAdsSucceed or OnAdsFailed resume it and
        // unlock the UI. If adsManager invoked neither, the game would stay paused and the UI
        // locked.
        underBannerRewardAds.OnUnderBannerClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                GameController.Instance.Pause();

                adsManager.OnAdsSucceed = () =>
                {
                    GameController.Instance.Resume();
                    GameController.Instance.ui.DisBlock();

                    GameAnalytics.NewDesignEvent("Banner:RewardAds", dataManager.configurationData.rewardAdCoin);
                    GameAnalytics.NewDesignEvent("Ads:UnderBannerRewardAds", dataManager.configurationData.rewardAdCoin);

                    // The coins granted are bannerRewardAdCoin, the same amount ResetText puts
                    // into this button's label.
                    DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.bannerRewardAdCoin));
                };

                adsManager.OnAdsFailed = () =>
                {
                    GameController.Instance.Resume();
                    GameController.Instance.ui.DisBlock();
                };

                adsManager.ShowRewardedVideo();
            });
        };
    }

    /// <summary>
    /// The texts are refreshed on every show so they match the current gameTextData and
    /// configuration, then the panel fades in.
    /// </summary>
    public void Show()
    {
        ResetText();

        DOTweenShortcut.DoAlpha(this, 1f, 0.3f, false).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// Only fades out; it neither deactivates the buttons nor changes the CanvasGroup's
    /// interactable flag.
    /// </summary>
    public void Hide()
    {
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f, false).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// The order matters: Disblock clears any Block left by an earlier reward, HideAll leaves this
    /// as the only active button, then Show refreshes the text and fades in. The Show* methods
    /// below follow the same steps.
    /// </summary>
    public void ShowFacebook()
    {
        Disblock();
        HideAll();

        underBannerFacebook.gameObject.SetActive(true);
        Show();
    }

    public void ShowInstagram()
    {
        Disblock();
        HideAll();

        underBannerInstagram.gameObject.SetActive(true);
        Show();
    }

    public void ShowShare()
    {
        Disblock();
        HideAll();

        underBannerShare.gameObject.SetActive(true);
        Show();
    }

    public void ShowShareNoReward()
    {
        Disblock();
        HideAll();

        underBannerShareNoReward.gameObject.SetActive(false);
        Show();
    }

    public void ShowLike()
    {
        Disblock();
        HideAll();

        underBannerLike.gameObject.SetActive(true);
        Show();
    }

    public void ShowReview()
    {
        Disblock();
        HideAll();

        underBannerReview.gameObject.SetActive(true);
        Show();
    }

    public void ShowNoAds()
    {
        Disblock();
        HideAll();

        underBannerNoAds.gameObject.SetActive(true);
        Show();
    }

    public void ShowNoAdsSale()
    {
        Disblock();
        HideAll();

        underBannerNoAdsSale.gameObject.SetActive(true);
        Show();
    }

    public void ShowRewardAds()
    {
        Disblock();
        HideAll();

        underBannerRewardAds.gameObject.SetActive(true);
        Show();
    }

    /// <summary>
    /// Deactivates all nine banner buttons. A new banner field must be added here as well, or it
    /// can stay visible beside another banner.
    /// </summary>
    public void HideAll()
    {
        underBannerFacebook.gameObject.SetActive(false);
        underBannerInstagram.gameObject.SetActive(false);
        underBannerShare.gameObject.SetActive(false);
        underBannerShareNoReward.gameObject.SetActive(false);
        underBannerReview.gameObject.SetActive(false);
        underBannerLike.gameObject.SetActive(false);

        underBannerNoAdsSale.gameObject.SetActive(false);
        underBannerNoAds.gameObject.SetActive(false);
        underBannerRewardAds.gameObject.SetActive(false);
    }
}
