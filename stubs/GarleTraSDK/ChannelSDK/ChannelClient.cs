// Stand-in for the channel SDK's store client: purchases go unpaid unless Paying is set.
using System;
using UnityEngine;

namespace GarleTraSDK.ChannelSDK.Common
{
    public class ChannelClient
    {
        // Whether purchases are paid; off unless a caller turns it on.
        public static bool Paying;

        public event EventHandler<ChannelEventArgs> OnPurchaseSuccess;
        public event EventHandler<ChannelEventArgs> OnPurchaseFailed;
        public event EventHandler<ChannelEventArgs> OnRestoreCompleted;
        // Initializing cannot fail here and no purchase is ever pending, so these are never raised.
#pragma warning disable CS0067
        public event EventHandler<ChannelEventArgs> OnInitializeFailed;
        public event EventHandler<ChannelEventArgs> OnResumePurchase;
#pragma warning restore CS0067

        public void InitStoreClient()
        {
            Debug.Log("[Store] client ready");
        }

        public void Purchase(string productId)
        {
            Debug.Log("[Store] purchase " + productId + (Paying ? " paid" : " unpaid"));
            Raise(Paying ? OnPurchaseSuccess : OnPurchaseFailed, productId);
        }

        // Nothing was bought before, so no purchase resumes; then the restore completes.
        public void RestorePurchases()
        {
            Debug.Log("[Store] restore: nothing to restore");
            Raise(OnRestoreCompleted, "0");
        }

        private void Raise(EventHandler<ChannelEventArgs> handler, string message)
        {
            if (handler != null) handler(this, new ChannelEventArgs { Message = message });
        }
    }
}
