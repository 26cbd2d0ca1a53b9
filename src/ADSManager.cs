/*
 * Wraps a channel SDK for payments and ads. Initialize arms two countdowns, and only on the first
 * call does InitSDK build the store client and four ad clients. Each rewarded request stores one
 * success callback in OnAdsSucceed, and RewardedCall consumes it. That happens at once (gift
 * shortcut or no video client) or when a reward video client raises its rewarded event. Banner,
 * square banner and the parameterless interstitial entry points only log, and Update counts both
 * timers down each frame.
 */
using System;
using GarleTraSDK.Channel;
using GarleTraSDK.ChannelAds.Common;
using GarleTraSDK.ChannelSDK.Common;
using UnityEngine;
using UnityEngine.UI;

public class ADSManager : MonoBehaviour
{
    public const string DO_SHOW_ADS = "DoShowAds";
    public const string DO_SHOW_BANNER = "DoShowBanner";
    public const string DO_HIDE_BANNER = "DoHideBanner";
    public const string ON_ADS_SUCCEED = "OnAdsSucceed";
    public const string ON_ADS_FAILED = "OnAdsFailed";
    public DataManager dataManager;

    /// <summary>
    /// Single pending reward callback: each ShowRewardedVideo call replaces it, and RewardedCall
    /// clears it before running it.
    /// </summary>
    public Action OnAdsSucceed;
    public Action OnAdsFailed;

    private bool isShowingSquareBanner;

    public static ADSManager _instance = null;

    public bool _isChallenge = false;

    public ChannelClient channelControl;

    public ChannelAdsClient BannerAd;
    public ChannelAdsClient InterstitialAd;
    public ChannelAdsClient RewardVideoAd;
    private float ShowAdTime;

    public ChannelAdsClient RewardVideoAd2;
    public float ShowRevivalAdTime;
    /// <summary>
    /// Reset to 2 by Initialize and by every ShowRewardedVideo call that gets past the gift
    /// shortcut.
    /// </summary>
    public int _revivalAdCount = 2;

    public void Initialize(ConfigurationData configurationData)
    {
        Utils.Log("[ADSManager] Starting Heyzap");
        ShowAdTime = 125f;
        ShowRevivalAdTime = 125f;
        // InitSDK runs only while no instance is registered, so the SDK clients are built once; a
        // later ADSManager that calls Initialize keeps the client fields it already had.
        if (_instance == null)
        {
            InitSDK();
        }
        
        // Registered after the check above, so the last manager to call Initialize becomes the
        // static instance that ShowRewardedVideo writes through.
        _instance = this;
        _revivalAdCount = 2;
    }

    public void ShowCrossPromotionBanner()
    {
        Utils.Log("[ADSManager] Show cross promotion banner.");
    }

    public void FetchSquareBanner()
    {
        // Returns early off Android; on Android it only logs.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Utils.Log("[ADSManager] Fetch telbetor square banner.");
    }

    public void ShowSquareBanner(float x, float y)
    {
    }

    public void HideSquareBanner()
    {
        Utils.Log("[ADSManager] Remove Telbetor square banner");
    }

    // 베너 광고
    public void ShowBanner()
    {
        Utils.Log("[ADSManager] Show banner.");
    }

    // 배너 광고 숨기기
    public void HideBanner()
    {
        Utils.Log("[ADSManager] Hide banner.");
    }
    public void DestroyBanner()
    {
        Utils.Log("[ADSManager] Hide banner.");
    }


    // 전면 광고 보여주기
    public void ShowInterstitial()
    {
        Utils.Log("[ADSManager] Show intestitials.");
    }

    public void ShowVideo()
    {
        Utils.Log("[ADSManager] ShowVideo");
    }

    // 리워드 비디오 보여주기
    public void ShowRewardedVideo()
    {
        Utils.Log("[ADSManager] Show rewarded video.");
        // Passes the callback that is already stored, so this keeps OnAdsSucceed as it is and
        // requests with the id "7".
        ShowRewardedVideo("7", OnAdsSucceed);
    }

    public void ShowInterstitial(string _id)
    {
        Utils.Log("Show intestitials. " + _id);
        // The id is only logged: every id shows the same interstitial client, and nothing happens
        // if InitSDK has not run.
        if (InterstitialAd != null)
        {
            InterstitialAd.ShowChannelAds();
        }
    }

    public void ShowRewardedVideo(string _id, Action _action)
    {
        Utils.Log(" Show rewarded :" + _id);

        // Stored before any branch, so every path below pays out to this action.
        OnAdsSucceed = _action;

        // Gift shortcut for id "6". The preference defaults to 1 and is set to 0 here, so the
        // first such request grants the reward with no ad and later ones go on to the video.
        if (_id == "6" && PlayerPrefs.GetInt("GetGift", 1) > 0)
        {
            PlayerPrefs.SetInt("GetGift", 0);
            RewardedCall();
            return;
        }
        // Goes through the static instance, so Initialize must have run on some ADSManager first
        // or this throws NullReferenceException.
        _instance._revivalAdCount = 2;
        // Without a video client the reward is granted at once instead of being dropped.
        if (RewardVideoAd == null)
        {
            RewardedCall();
            return;
        }
        // Payout is deferred here: RewardedCall runs from the OnAdRewarded handler attached in
        // InitSDK.
        RewardVideoAd.ShowChannelAds();

    }

    public void RewardedCall()
    {
        // Clears the callback before invoking it so a duplicate reward event cannot pay twice, and
        // a callback that asks for another video keeps the one it stores.
        Action succeed = OnAdsSucceed;
        OnAdsSucceed = null;
        if (succeed != null)
        {
            succeed();
        }
    }

    public void InitSDK()
    {
        channelControl = new ChannelClient();

        // The store client is initialized before its failure and purchase events are subscribed;
        // every handler only logs the message.
        channelControl.InitStoreClient();

        channelControl.OnInitializeFailed += (sender, args) =>
        {
            Utils.Log("初始化支付SDK失败:" + args.Message);
        };

        channelControl.OnPurchaseSuccess += (sender, args) =>
        {
            Utils.Log("购买商品成功:" + args.Message);
        };

        channelControl.OnPurchaseFailed += (sender, args) =>
        {
            Utils.Log("购买商品失败:" + args.Message);
        };

        channelControl.OnResumePurchase += (sender, args) =>
        {
            Utils.Log("检测漏单ID:" + args.Message);
        };

        // Banner and interstitial clients get no event handlers; only the two reward video clients
        // report back.
        BannerAd = new ChannelAdsClient();
        BannerAd.CreateChannelAds("1");

        InterstitialAd = new ChannelAdsClient();
        InterstitialAd.CreateChannelAds("2");

        RewardVideoAd = new ChannelAdsClient();

        // Handlers are attached before CreateChannelAds is called on this client.
        RewardVideoAd.OnAdLoaded += (sender, args) =>
        {
            Utils.Log("加载 RewardVideoAd广告");
        };
        RewardVideoAd.OnAdOpening += (sender, args) =>
        {
            Utils.Log("显示 RewardVideoAd广告");
        };
        RewardVideoAd.OnAdClosed += (sender, args) =>
        {
            Utils.Log("关闭 RewardVideoAd广告");
        };
        RewardVideoAd.OnAdFailedToLoad += (sender, args) =>
        {
            Utils.Log("加载 RewardVideoAd广告 失败" + args.Message);
        };
        // The only path from a shown video to the reward; it consumes the shared OnAdsSucceed
        // callback.
        RewardVideoAd.OnAdRewarded += (sender, args) =>
        {
            Utils.Log("发放奖励");
            RewardedCall();
        };
        RewardVideoAd.CreateChannelAds("3");

        RewardVideoAd2 = new ChannelAdsClient();

        RewardVideoAd2.OnAdLoaded += (sender, args) =>
        {
            Utils.Log("加载 RewardVideoAd2广告");
        };
        RewardVideoAd2.OnAdOpening += (sender, args) =>
        {
            Utils.Log("显示 RewardVideoAd2广告");
        };
        RewardVideoAd2.OnAdClosed += (sender, args) =>
        {
            Utils.Log("关闭 RewardVideoAd2广告");
        };
        RewardVideoAd2.OnAdFailedToLoad += (sender, args) =>
        {
            Utils.Log("加载 RewardVideoAd2广告 失败" + args.Message);
        };
        // Same RewardedCall as the first video client, so whichever client rewards first consumes
        // the single stored callback.
        RewardVideoAd2.OnAdRewarded += (sender, args) =>
        {
            Utils.Log("发放奖励2");
            RewardedCall();
        };
        RewardVideoAd2.CreateChannelAds("4");
    }

    private void Update()
    {
        ShowAdTime -= Time.deltaTime;
        // ShowAdTime keeps falling below zero. ShowRevivalAdTime stops once it is no longer
        // positive, and can end slightly negative after the last frame.
        if (ShowRevivalAdTime > 0)
        {
            ShowRevivalAdTime -= Time.deltaTime;
        }
    }
}
