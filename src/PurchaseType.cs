// How a theme is unlocked.
public enum PurchaseType
{
    Normal,
    Coin,
    Challenge,
    Facebook,
    Instagram
}
