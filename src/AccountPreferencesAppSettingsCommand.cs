/*
 * Holds account preference settings and, when executed, passes them to the subscribers of a static
 * event.
 */
using System;
using TalraRix;


/// <summary>
/// Command for storing user's account preferences
/// </summary>
public class AccountPreferencesAppSettingsCommand : AbstractCommand
{
    AccountPreferencesAppSettingsParameter appSettingsParameter;

    public static event Action<AccountPreferencesAppSettingsParameter> OnSettingsChanged;

    public AccountPreferencesAppSettingsCommand(AbstractParameter parameter) : base(parameter)
    {
        // The as-cast leaves the field null for any other parameter type, so subscribers then
        // receive null.
        appSettingsParameter = parameter as AccountPreferencesAppSettingsParameter;
    }

    public override void Execute()
    {
        OnSettingsChanged?.Invoke(appSettingsParameter);
    }
}
