// Stand-in for the native loading indicator plug-in: keeps whether it shows and logs it.
using UnityEngine;

public static class MobileNative
{
    public static bool Loading;

    public static void ShowLoading()
    {
        Loading = true;
        Debug.Log("[Native] loading shown");
    }

    public static void HideLoading()
    {
        Loading = false;
        Debug.Log("[Native] loading hidden");
    }
}
