// A store product.
[System.Serializable]
public class ProductData
{
    public ProductDataType productDataType;
    public string playstoreID;
}
