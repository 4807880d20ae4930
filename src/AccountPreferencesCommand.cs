/*
 * Wraps an AccountPreferencesParameter and, on Execute, runs the base step, then passes it to
 * OnSettingsChanged, a public static delegate field shared by every instance.
 */
using System;
using UnityEngine;

public class AccountPreferencesCommand : AbstractCommand
{
    private AccountPreferencesParameter mSettings;

    public static Action<AccountPreferencesParameter> OnSettingsChanged;

    public AccountPreferencesCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        // The as cast yields null for any other parameter type, and subscribers then receive null.
        this.mSettings = aObjectSettings as AccountPreferencesParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        OnSettingsChanged?.Invoke (this.mSettings);
    }
}
