using UnityEngine;

/// <summary>
/// Opens the system share sheet with a text.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public void Share(string text)
    {
        new NativeShare().SetText(text).Share();
    }

    /// <summary>
    /// Shares the promotion text; no screenshot goes with it.
    /// </summary>
    public void SharePromotionShot(string text)
    {
        Share(text);
    }
}
