/*
 * Holds the font settings (size, type and a hex colour) and applies the colour to TextMeshPro and
 * legacy Text fields. ChangeSettings copies values in from a Settings object and FetchSettings
 * writes them back, so the pair round-trips through ISettingHolder. Awake stores the instance that
 * woke most recently in the static Instance, which stays null until one wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontsHandler : MonoBehaviour, ISettingHolder
{
    private static FontsHandler mInstance;
    public enum EFontType { Arial = 0, CourierNew = 1, Tahoma = 2, TimesNewRoman = 3, Verdana = 4 };

    private const int EXPORT_SIZE_PIXEL = 72;
    private const int BASE_SIZE_PIXEL = 2;

    public float fontSize = 2f;
    public EFontType currentFont;
    public string fontColor = "#ffffff";

    public static FontsHandler Instance { get { return mInstance; } }

    private void Awake()
    {
        mInstance = this;
    }

    public void ChangeSettings(Settings aAppSettings)
    {
        // A null or empty colour keeps the current one, while size and type are always
        // overwritten.
        if (!string.IsNullOrEmpty(aAppSettings.strFontColor))
        {
            fontColor = aAppSettings.strFontColor;
        }

        fontSize = aAppSettings.FontSize;
        // Settings stores the enum as its int value, for example 2 for Tahoma, and FetchSettings
        // casts it back.
        currentFont = (EFontType)aAppSettings.FontType;
    }

    public void SetupTextField(TMPro.TextMeshPro aTextField)
    {
        Color finalColor = ColorUtil.ColorFromHex(fontColor);
        aTextField.color = finalColor;
    }

    public void SetupTextField(Text aTextField)
    {
        Color finalColor = ColorUtil.ColorFromHex(fontColor);
        aTextField.color = finalColor;
    }

    public void SetupTextField(Text aTextField, float aFontSize)
    {
        Color finalColor = ColorUtil.ColorFromHex(fontColor);
        aTextField.color = finalColor;
    }

    public void FetchSettings(ref Settings aAppSettings)
    {
        aAppSettings.FontSize = fontSize;
        aAppSettings.strFontColor = fontColor;
        aAppSettings.FontType = (int)currentFont;
    }
}
