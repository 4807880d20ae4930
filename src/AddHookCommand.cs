/*
 * Configures the hook that the rigging controller already holds as active rather than creating
 * one. Execute runs the base step, then CreateHook names the hook after the parameter ID and
 * pushes parts of line, weights, scale and display name onto its components. If no hook is active,
 * nothing changes.
 */
using Rigging;
using UnityEngine;

/// <summary>
/// Sends a command to add a hook
/// </summary>
public class AddHookCommand : AbstractCommand
{
    private AddHookParameter mSettings;
    private GameObject activeHook;

    public AddHookCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddHookParameter;
    }

    public override void Execute()
    {
        base.Execute();

        CreateHook();
    }

    private void CreateHook()
    {
        activeHook = IXTELIXSingleton<RiggingController>.Instance.ActiveHook;
        if (activeHook != null)
        {
            activeHook.name = mSettings.ID.ToString();
            SetPartsOfLine();
            SetHoistLineWeight();
            SetBlockWeight();
            SetHookSize();
            activeHook.GetComponent<HookLogic>().MyDisplayName = string.IsNullOrEmpty(mSettings.Name) ? "Hook" : mSettings.Name;
        }
    }

    private void SetPartsOfLine()
    {
        RollBlockLogic rollBlockLogic = activeHook.transform.GetComponentInChildren<RollBlockLogic>();
        // Parts of line above 24 are clamped to 24, and the clamped value is written back into the
        // settings; for example, 30 becomes 24.
        if (mSettings.PartsOfLine > 24)
        {
            mSettings.PartsOfLine = 24;
        }
        rollBlockLogic.ChangePartsOfLineCount(mSettings.PartsOfLine);
    }

    public void SetHoistLineWeight()
    {
        activeHook.GetComponent<HookLogic>().HoistLineWeight = mSettings.HookWeight.ToTons();
    }

    public void SetBlockWeight()
    {
        activeHook.GetComponent<HookLogic>().Weight = mSettings.BlockWeight.ToTons();
    }

    public void SetHookSize()
    {
        // The headache ball Y value is used for all three axes, so the hook scales uniformly.
        activeHook.transform.localScale = new Vector3(mSettings.HeadacheBallY, mSettings.HeadacheBallY, mSettings.HeadacheBallY).ConvertMetrics();
    }
}
