/*
 * Object settings for a text label: the text, its size, an optional background and an outline with
 * string colours, and bold and underline flags.
 */
using UnityEngine;

[System.Serializable]
public class TextSettingsParameter : BaseObjectSettingsParameter
{
    public string TextToDisplay;
    public float Size;
    public bool Background;
    public string BackgroundColor;
    public float OutlineThickness;
    public string OutlineColor;
    public bool Bold;
    public bool Underline;

}
