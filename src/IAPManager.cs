/*
 * Wraps a ChannelClient for in-app purchases. Initialize must run first: it keeps the product
 * table, creates the client, subscribes to its four events and starts it. Purchases go out by a
 * product's playstoreID, and the message of a success or a resume is matched back to a ProductData
 * by that ID. A success calls OnPurchaseSucceed and then dispatches an IAPEvent. A resumed
 * purchase dispatches only the event, while failure and restore completion call only their
 * callbacks.
 */
using System;
using UnityEngine;
using DraronexFramework.MVC;
using GarleTraSDK.ChannelSDK.Common;

/// <summary>
/// In-app purchases through the channel store. The callbacks belong to whoever asked last; a paid
/// or restored product is also announced as an IAPEvent.
/// </summary>
public class IAPManager : MonoBehaviour
{
    /// <summary>
    /// Single delegates that the caller assigns; a new assignment replaces the earlier one.
    /// </summary>
    public Action OnPurchaseSucceed;
    public Action OnPurchaseFail;
    public Action OnRestoreSucceed;
    public Action OnRestoreFailed;

    ProductData[] productDatas;
    ChannelClient client;

    public void Initialize(ProductData[] productDatas)
    {
        this.productDatas = productDatas;

        client = new ChannelClient();
        client.OnPurchaseSuccess += HandlePurchaseSuccess;
        client.OnPurchaseFailed += HandlePurchaseFailed;
        client.OnResumePurchase += HandleResumePurchase;
        client.OnRestoreCompleted += HandleRestoreCompleted;
        client.InitStoreClient();
    }

    public void PurchaseProduct(ProductData product)
    {
        Debug.Log("[IAPManager] purchase " + product.playstoreID);
        client.Purchase(product.playstoreID);
    }

    public void RestorePurchases()
    {
        client.RestorePurchases();
    }

    void HandlePurchaseSuccess(object sender, ChannelEventArgs args)
    {
        // An ID not found in productDatas gives null, and the event is still sent with that null.
        ProductData product = FindProduct(args.Message);

        // The callback runs before the event is dispatched.
        if (OnPurchaseSucceed != null) OnPurchaseSucceed();

        CommandManager.DispatchEvent(new IAPEvent(IAPEvent.ON_IAP_PURCHASE_SUCCEED, product));
    }

    void HandlePurchaseFailed(object sender, ChannelEventArgs args)
    {
        Debug.Log("[IAPManager] purchase failed " + args.Message);
        if (OnPurchaseFail != null) OnPurchaseFail();
    }

    /// <summary>
    /// A product owned before, found again by a restore.
    /// </summary>
    void HandleResumePurchase(object sender, ChannelEventArgs args)
    {
        CommandManager.DispatchEvent(new IAPEvent(IAPEvent.ON_IAP_PURCHASE_SUCCEED, FindProduct(args.Message)));
    }

    void HandleRestoreCompleted(object sender, ChannelEventArgs args)
    {
        if (OnRestoreSucceed != null) OnRestoreSucceed();
    }

    ProductData FindProduct(string productId)
    {
        // Linear search by playstoreID where the first match wins; the table must have been set by
        // Initialize.
        foreach (ProductData product in productDatas)
        {
            if (product.playstoreID == productId) return product;
        }
        return null;
    }
}
