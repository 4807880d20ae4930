/*
 * Execute runs the base command, then raises the static SettingsChanged event with the
 * JobsiteInfoParameter. Because the event is static, each subscriber hears from every instance.
 */
using System;
using UnityEngine;

public class JobsiteInfoCommand : AbstractCommand
{
    private JobsiteInfoParameter mSettings;

    public static event Action<JobsiteInfoParameter> SettingsChanged;

    public JobsiteInfoCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as JobsiteInfoParameter;
    }

    public override void Execute()
    {
        base.Execute();

        SettingsChanged?.Invoke(mSettings);
    }
}
