using UnityEngine.Purchasing.Security;
using System;

/// <summary>
/// Store name and transaction id for a purchase; every field is empty until set.
/// </summary>
[Serializable]
public class ReceiptInformation
{       
    //  store message
    public string Store                 = string.Empty;
    
    //  store order id
    public string TransactionID         = string.Empty;

    //  Google参数
    public string Payload               = string.Empty;                           
}

/// <summary>
/// Google-style receipt payload: the purchase JSON and its signature, kept as raw strings.
/// </summary>
[Serializable]
public class ReceiptPayLoad
{
    //  purchase data
    public string json              = string.Empty;

    //  signature of the purchase data
    public string signature         = string.Empty;		
}
