using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed access to PlayerPrefs: bools are stored as 1 or 0 and colours as four floats, one per
/// channel. The per-hook load offsets of the rigging designer ("m_loadOffset", "m_xOffset",
/// "m_yOffset", "m_zOffset" followed by the hook ID) belong to one session only: their keys are
/// remembered when written and ClearPrefsForNewSession deletes them.
/// </summary>
public static class PlayerPrefsUtil
{
    public const string DimensionLineColorPrefKey = "DimensionLineColor";
    public const string DimensionLineSizePrefKey = "DimensionLineSize";
    public const string DimensionTextColorPrefKey = "DimensionTextColor";
    public const string DimensionTextSizePrefKey = "DimensionTextSize";
    public const string RiggingLineColorPrefKey = "RiggingLineColor";
    public const string RiggingLineSizePrefKey = "RiggingLineSize";
    public const string RiggingTextColorPrefKey = "RiggingTextColor";
    public const string RiggingTextSizePrefKey = "RiggingTextSize";

    public const string AppDimensionLineColorPrefKey = "AppDimensionLineColor";
    public const string AppDimensionLineSizePrefKey = "AppDimensionLineSize";
    public const string AppDimensionTextColorPrefKey = "AppDimensionTextColor";
    public const string AppDimensionTextSizePrefKey = "AppDimensionTextSize";
    public const string AppRiggingLineColorPrefKey = "AppRiggingLineColor";
    public const string AppRiggingLineSizePrefKey = "AppRiggingLineSize";
    public const string AppRiggingTextColorPrefKey = "AppRiggingTextColor";
    public const string AppRiggingTextSizePrefKey = "AppRiggingTextSize";
    public const string AppClearanceLineColorPrefKey = "AppClearanceLineColor";
    public const string AppClearanceLineSizePrefKey = "AppClearanceLineSize";
    public const string AppClearanceTextColorPrefKey = "AppClearanceTextColor";
    public const string AppClearanceTextSizePrefKey = "AppClearanceTextSize";

    private const string SESSION_KEYS_KEY = "SessionPrefKeys";
    private static readonly string[] SESSION_KEY_PREFIXES = { "m_loadOffset", "m_xOffset", "m_yOffset", "m_zOffset" };

    public static bool GetBool(string aKey, bool aDefault = false)
    {
        return PlayerPrefs.GetInt(aKey, aDefault ? 1 : 0) != 0;
    }

    public static void SetBool(string aKey, bool aValue)
    {
        SetInt(aKey, aValue ? 1 : 0);
    }

    public static int GetInt(string aKey, int aDefault = 0)
    {
        return PlayerPrefs.GetInt(aKey, aDefault);
    }

    public static void SetInt(string aKey, int aValue)
    {
        RememberSessionKey(aKey);
        PlayerPrefs.SetInt(aKey, aValue);
    }

    public static float GetFloat(string aKey, float aDefault = 0f)
    {
        return PlayerPrefs.GetFloat(aKey, aDefault);
    }

    public static void SetFloat(string aKey, float aValue)
    {
        RememberSessionKey(aKey);
        PlayerPrefs.SetFloat(aKey, aValue);
    }

    public static Color GetColor(string aKey, Color aDefault)
    {
        return new Color(PlayerPrefs.GetFloat(aKey + "_r", aDefault.r),
                         PlayerPrefs.GetFloat(aKey + "_g", aDefault.g),
                         PlayerPrefs.GetFloat(aKey + "_b", aDefault.b),
                         PlayerPrefs.GetFloat(aKey + "_a", aDefault.a));
    }

    public static void SetColor(string aKey, Color aValue)
    {
        PlayerPrefs.SetFloat(aKey + "_r", aValue.r);
        PlayerPrefs.SetFloat(aKey + "_g", aValue.g);
        PlayerPrefs.SetFloat(aKey + "_b", aValue.b);
        PlayerPrefs.SetFloat(aKey + "_a", aValue.a);
    }

    /// <summary>
    /// Deletes every session key written since the last clear; all other prefs stay.
    /// </summary>
    public static void ClearPrefsForNewSession()
    {
        foreach (string t_Key in GetSessionKeys())
        {
            PlayerPrefs.DeleteKey(t_Key);
        }
        PlayerPrefs.DeleteKey(SESSION_KEYS_KEY);
    }

    private static void RememberSessionKey(string aKey)
    {
        foreach (string t_Prefix in SESSION_KEY_PREFIXES)
        {
            if (aKey.StartsWith(t_Prefix))
            {
                List<string> t_Keys = GetSessionKeys();
                if (!t_Keys.Contains(aKey))
                {
                    t_Keys.Add(aKey);
                    PlayerPrefs.SetString(SESSION_KEYS_KEY, string.Join("\n", t_Keys));
                }
                return;
            }
        }
    }

    private static List<string> GetSessionKeys()
    {
        string t_Stored = PlayerPrefs.GetString(SESSION_KEYS_KEY, "");
        return new List<string>(t_Stored.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
    }
}
