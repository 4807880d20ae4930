/*
 * Makes the crane GameObject named by the ID the active crane in GlobalSettings. It focuses the
 * view on the crane's Base when it has one, then raises CurrentCraneChanged with
 * GlobalSettings.ActiveCraneID. base.Execute is not called.
 */
using System;
using UnityEngine;

public class SetCurrentCraneCommand : AbstractCommand
{
    private SelectCraneParameter mSettings;
    public static event Action<int> CurrentCraneChanged;

    public SetCurrentCraneCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectCraneParameter;
    }

    public override void Execute()
    {
        GlobalSettings.ActiveCraneName = mSettings.ID;
        // GameObject.Find returns null when no object has that name, and GetComponent then throws.
        GlobalSettings.ActiveCrane = GameObject.Find(mSettings.ID).GetComponent<CraneLogic>();

        if (GlobalSettings.ActiveCrane.Base != null)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(GlobalSettings.ActiveCrane.Base, 5, false);
        }

        CurrentCraneChanged?.Invoke(GlobalSettings.ActiveCraneID);
    }
}
