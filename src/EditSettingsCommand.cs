/// <summary>
/// Merges a JSON settings change into SettingsManager. It stores a cloned snapshot of the current
/// settings on both the command and the manager before anything changes. It then calls
/// ChangeSettings and, outside the rigging designer sub-app, reapplies corporate-account blockers.
/// </summary>
public class EditSettingsCommand : AbstractCommand
{
    private Settings mNewSettings;
    private Settings mOldSettings;
    private string mJsonParams;

    public EditSettingsCommand(AbstractParameter aNewSettings, string aJsonParams) : base(aNewSettings)
    {
        mNewSettings = aNewSettings as Settings;
        mJsonParams = aJsonParams;
    }

    public override void Execute()
    {
        base.Execute();
        SettingsManager m = SettingsManager.Instance;
        m.mOldSettings = mOldSettings = UnityUtils.CloneObject(m.CurrentSettings) as Settings;
        object tempSettings;
        // When settings already exist, the JSON is merged directly into the current object without
        // a clone, so unnamed fields keep their values. Otherwise the whole parameter passed to
        // the constructor is used.
        if (m.CurrentSettings != null)
        {
            tempSettings = m.CurrentSettings;
            JsonUtil.PopulateObject(ref tempSettings, mJsonParams);
        }
        else
        {
            tempSettings = mNewSettings;
        }
        m.ChangeSettings(tempSettings as Settings);
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            // Reads CurrentSettings after ChangeSettings, so the blockers follow the newly applied
            // corporate-account flag.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.CoporateAccountBlockers(m.CurrentSettings.IsCorporateAccount);
        }
    }
}
