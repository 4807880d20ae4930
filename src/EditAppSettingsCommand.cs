/*
 * Applies new app settings through SettingsManager after saving a clone of the current ones, then
 * notifies subscribers through a static event.
 */
using System;
using UnityEngine;

public class EditAppSettingsCommand : AbstractCommand
{
    //----------------------------------------
    // Events/Delegates
    //----------------------------------------
    #region EventsDelegates

    public static event Action<AppSettingsParameter> SettingsChanged;

    #endregion EventsDelegates

    //----------------------------------------
    // Private Attributes
    //----------------------------------------


	private AppSettingsParameter appSettingsParameter;
    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties

    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public EditAppSettingsCommand(AbstractParameter parameter) : base(parameter)
	{
		appSettingsParameter = parameter as AppSettingsParameter;
	}


    public override void Execute()
	{
		SettingsManager mgr = SettingsManager.Instance;

		//keep old settings
	 	SettingsManager.Instance.mOldAppSettings = UnityUtils.CloneObject(mgr.CurrentAppSettings);

		SettingsManager.Instance.SetAppSettings(appSettingsParameter);
        // Raised after the settings are applied, so handlers read the new values.
        SettingsChanged?.Invoke(appSettingsParameter);
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
