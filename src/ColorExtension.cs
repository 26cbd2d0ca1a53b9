/*
 * Turns a six-digit hex colour into an opaque Color, each pair being one byte over 255, so "80"
 * gives 128/255. Fewer digits throw, and extra digits are ignored.
 */
using System.Globalization;
using UnityEngine;

public static class ColorExtension
{
    // "#rrggbb" to an opaque colour.
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        float r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
        float g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
        float b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
        return new Color(r, g, b, 1f);
    }
}
