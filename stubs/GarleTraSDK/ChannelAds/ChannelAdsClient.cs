// Stand-in for the channel SDK's ad client: an ad that loads at once and, shown, plays to its reward.
using System;
using GarleTraSDK.ChannelSDK.Common;
using UnityEngine;

namespace GarleTraSDK.ChannelAds.Common
{
    public class ChannelAdsClient
    {
        public event EventHandler<ChannelEventArgs> OnAdLoaded;
        public event EventHandler<ChannelEventArgs> OnAdOpening;
        public event EventHandler<ChannelEventArgs> OnAdClosed;
        public event EventHandler<ChannelEventArgs> OnAdFailedToLoad;
        public event EventHandler<ChannelEventArgs> OnAdRewarded;

        private string adId;

        public void CreateChannelAds(string id)
        {
            adId = id;
            Debug.Log("[Ads] ad " + id + " loaded");
            Raise(OnAdLoaded, "ad " + id + " loaded");
        }

        // Opening, rewarded and closed, at once.
        public void ShowChannelAds()
        {
            if (adId == null)
            {
                Raise(OnAdFailedToLoad, "no ad created");
                return;
            }
            Debug.Log("[Ads] ad " + adId + " shown");
            Raise(OnAdOpening, "ad " + adId + " opening");
            Raise(OnAdRewarded, "ad " + adId + " rewarded");
            Raise(OnAdClosed, "ad " + adId + " closed");
        }

        private void Raise(EventHandler<ChannelEventArgs> handler, string message)
        {
            if (handler != null) handler(this, new ChannelEventArgs { Message = message });
        }
    }
}
