namespace GalraTix
{
    /// <summary>
    /// Keys of the simulator's panel texts in the localization tables.
    /// </summary>
    public static class LocalizationKeys
    {
        public const string ID_RTEditor_LVBoomConfigPanel_LVBoomConfigPanel = "ID_RTEditor_LVBoomConfigPanel_LVBoomConfigPanel";
    }
}
