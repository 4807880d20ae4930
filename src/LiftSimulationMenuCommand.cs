/*
 * Wraps a LiftSimulationMenuParameter and, on Execute, runs the base step, then raises the static
 * LiftSimulationMenuChanged event with it; a parameter of another type arrives as null.
 */
using System;
using UnityEngine;

public class LiftSimulationMenuCommand : AbstractCommand
{
    private LiftSimulationMenuParameter mSettings;

    public static event Action<LiftSimulationMenuParameter> LiftSimulationMenuChanged;

    public LiftSimulationMenuCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as LiftSimulationMenuParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        LiftSimulationMenuChanged?.Invoke (this.mSettings);
    }

}
