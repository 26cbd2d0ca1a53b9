/*
 * Names the purchase request, success and failure events and carries the product involved; the
 * type-only constructor leaves productData null.
 */
using eDriven.Core.Events;

public class IAPEvent : Event
{
    public const string DO_IAP_PURCHASE_PRODUCT = "DoIapPurchaseProduct";
    public const string ON_IAP_PURCHASE_SUCCEED = "OnIapPurchaseSucceed";
    public const string ON_IAP_PURCHASE_FAILED = "OnIapPurchaseFailed";

    public ProductData productData;

    public IAPEvent(string type) : base(type)
    {
    }

    public IAPEvent(string type, ProductData productData) : base(type)
    {
        this.productData = productData;
    }
}
