namespace Battlehub.RTEditor
{
    /// <summary>
    /// Localization keys the panels look their labels up by.
    /// </summary>
    public static class LocalizationKeys
    {
        public const string ID_RTEditor_LVBoomConfigPanel_LVBoomConfigPanel = "ID_RTEditor_LVBoomConfigPanel_LVBoomConfigPanel";
    }
}
