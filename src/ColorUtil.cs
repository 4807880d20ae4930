/*
 * Turns "#RRGGBB" text into an opaque Unity color, with white for null or empty input.
 */
using UnityEngine;
using System.Globalization;

public class ColorUtil
{

    public static Color ColorFromHex(string aHex)
    {
        if (!string.IsNullOrEmpty(aHex))
        {
            // Substring(1, 2) skips the first character. Text shorter than seven characters
            // throws.
            byte red = byte.Parse(aHex.Substring(1, 2), NumberStyles.HexNumber);
            byte green = byte.Parse(aHex.Substring(3, 2), NumberStyles.HexNumber);
            byte blue = byte.Parse(aHex.Substring(5, 2), NumberStyles.HexNumber);
            return new Color32(red, green, blue, 255);
        }
        else return Color.white;
    }
}
