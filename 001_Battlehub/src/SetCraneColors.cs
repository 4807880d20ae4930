using System;
using System.Reflection;

/// <summary>
/// Applies per-part hex colours to the crane named by Parent, matching each CraneParts name to a
/// field of the same name.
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

        CraneParts[] craneParts = Enum.GetValues(typeof(CraneParts)) as CraneParts[];
        foreach (var part in craneParts)
        {
            // The colours are public fields named after the parts; a part with no such field is
            // skipped.
            FieldInfo propInfo = type.GetField(part.ToString());
            if (propInfo != null)
            {
                string value = propInfo.GetValue(mColorsParam) as string;
                // A field left out of the JSON still passes null to ColorFromHex.
                crane.SetPartColor(part, ColorUtil.ColorFromHex(value));
            }
        }
    }
}
