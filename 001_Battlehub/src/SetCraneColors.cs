using System;
using System.Reflection;

/// <summary>
/// Applies per-part hex colours to the crane named by Parent, matching each CraneParts name to a
/// property of the same name.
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
            // Only public properties match; a part with no such property is skipped, so fields
            // would not be found.
            PropertyInfo propInfo = type.GetProperty(part.ToString());
            if (propInfo != null)
            {
                string value = propInfo.GetValue(mColorsParam, null) as string;
                // A property returning null still passes null to ColorFromHex.
                crane.SetPartColor(part, ColorUtil.ColorFromHex(value));
            }
        }
    }
}
