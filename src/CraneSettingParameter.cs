/*
 * Custom object settings with an added crane type string.
 */
using System;

[Serializable]
public class CraneSettingParameter : CustomSettingsParameter {
	public string CraneType;
}
