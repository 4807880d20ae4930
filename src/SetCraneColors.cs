using System;
using System.Reflection;

/// <summary>
/// Applies per-part hex colours to the crane named by Parent: each field colours the crane's part
/// of the same name.
/// </summary>
public class SetCraneColors : AbstractCommand
{
    private CraneColorsParameters mColorsParam;
    public SetCraneColors(AbstractParameter aParam) : base(aParam)
    {
        mColorsParam = aParam as CraneColorsParameters;
    }

    public override void Execute()
    {
        base.Execute();

        // Assumes the parent object exists and carries CraneLogic; otherwise this throws before
        // any colour is set.
        CraneLogic crane = Jobsite.Instance.FindGameObjectInJobSite(mColorsParam.Parent).GetComponent<CraneLogic>();

        Type type = typeof(CraneColorsParameters);

        // The colours are the public fields named after the parts they paint (Carrier, Upperworks,
        // Counterweight ...), Parent aside; the crane's parts are named so (CraneLogic.SetPartColor).
        foreach (FieldInfo propInfo in type.GetFields())
        {
            if (propInfo.Name != nameof(CraneColorsParameters.Parent))
            {
                string value = propInfo.GetValue(mColorsParam) as string;
                // A field left out of the JSON still passes null to ColorFromHex.
                crane.SetPartColor(propInfo.Name, ColorUtil.ColorFromHex(value));
            }
        }
    }
}
