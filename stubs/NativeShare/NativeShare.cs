// Stand-in for the native share sheet plug-in: keeps what was shared and logs it.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    public static List<string> Shared = new List<string>();

    private string text = "";

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Shared.Add(text);
        Debug.Log("[Share] " + text);
    }
}
