/*
 * Holds the colour of each part of a crane, with Color.clear meaning not set, and assigns those
 * colours by part name. Names are matched without regard to case after any "UserColors_" prefix is
 * removed, and a name that matches no part changes nothing.
 */
using System;
using UnityEngine;
using static UnityStuff;

public class CRPP_CraneColors
{
    public Color Crane = Color.clear;
    public Color CraneTrim = Color.clear;
    public Color Upperworks = Color.clear;
    public Color UpperworksTrim = Color.clear;
    public Color Counterweight = Color.clear;
    public Color Lattice = Color.clear;
    public Color Carrier = Color.clear;
    public Color BoomSection = Color.clear;
    public Color Outrigger = Color.clear;

    /// <summary>
    /// A dark grey: 50 of 255 on each channel.
    /// </summary>
    public static Color NearBlack = new Color32(50, 50, 50, 255);

    public void SetColor(string sVar, string sVal, bool AllowEmpty = false) {
        try {
            // A value of "0" leaves the colour untouched. Any other text passes Color.clear to the
            // Color overload, which changes the field only when AllowEmpty is true.
            if (sVal == "0") return;
            Color C = Color.clear;

            SetColor(sVar, C, AllowEmpty);
        } catch (Exception ex) { }
    }

    /// <summary>
    /// An empty (clear) colour is only assigned when AllowEmpty is true; any other colour always is.
    /// </summary>
    public void SetColor(string sVar, Color C, bool AllowEmpty = false) {
        try {
            if (sVar.IndexOf("UserColors_") > -1) sVar = sVar.Replace("UserColors_", "");
            // When AllowEmpty is true, this specific colour is turned into clear, so it empties
            // the named field.
            if (AllowEmpty & (C == Color.HSVToRGB(254, 254, 254))) C = Color.clear;
            if (AllowEmpty | C != Color.clear) {
                switch ((sVar.ToLower() ?? "")) {
                    case "boomsection": BoomSection = C; break;
                    case "counterweight": Counterweight = C; break;
                    case "crane": Crane = C; break;
                    case "cranetrim": CraneTrim = C; break;
                    case "upperworks": Upperworks = C; break;
                    case "upperworkstrim": UpperworksTrim = C; break;
                    case "lattice": Lattice = C; break;
                    case "carrier": Carrier = C; break;
                    case "outrigger": Outrigger = C; break;
                }
            }

        } catch (Exception ex) { }
    }
}
