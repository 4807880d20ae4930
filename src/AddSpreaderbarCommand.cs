/*
 * Creates a spreader bar from an AddSpreaderbarParameter. CreateSpreaderBar converts every length
 * to metres, instantiates the SpreaderBar prefab under the Jobsite and builds its geometry from
 * lug counts, spacings and hole offsets. It then places the bar below the active hook's snap
 * object, or at absolute coordinates when there is no snap object. It applies rotation, display
 * name, optional hex colour and weight, and hands an original to RiggingController for tracking.
 * Up to three mirror copies are built from the SpreaderParent prefab and linked into the
 * original's mirror fields, and the bar is finally renamed to the parameter's ID.
 */
using Rigging;
using UnityEngine;

public class AddSpreaderbarCommand : AbstractCommand
{
    private AddSpreaderbarParameter mSettings;
    public AddSpreaderbarCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        // An as-cast; a parameter of another type leaves this null, and CreateSpreaderBar throws
        // on its first read.
        mSettings = aObjectSettings as AddSpreaderbarParameter;
    }

    public override void Execute()
    {
        base.Execute();

        CreateSpreaderBar();
    }

    public void CreateSpreaderBar()
    {
        // Lug counts are used as given; only the lengths and spacings below are converted to
        // metres.
        int upperLugCount = mSettings.UpperLugCount;
        int numLowerLugs = mSettings.LowerLugCount;
        float length = MathUtil.ConvertToMeters(mSettings.Length);
        float depth = MathUtil.ConvertToMeters(mSettings.Depth);
        float width = MathUtil.ConvertToMeters(mSettings.Width);
        float upperHoleFromTop = MathUtil.ConvertToMeters(mSettings.UpperHoleFromTop);
        float newLowerHoleFromBottom = MathUtil.ConvertToMeters(mSettings.LowerHoleFromBottom);
        float upperLugSpacing = MathUtil.ConvertToMeters(mSettings.UpperHoleSpacing);
        float lowerHoleSpacing = MathUtil.ConvertToMeters(mSettings.LowerHoleSpacing);

        var spreaderInstance = GameObject.Instantiate(Resources.Load("SpreaderBar") as GameObject, Jobsite.Instance.gameObject.transform);
        SpreaderbarLogic logic = spreaderInstance.transform.GetComponent<SpreaderbarLogic>();

        // Geometry, placement, colour, tracking and weight are all skipped when the prefab root
        // has no SpreaderbarLogic.
        if (logic != null)
        {
            logic.Init();

            // Built after Init, using the already-converted metre values.
            logic.CreateSpreaderBar(length, depth, width,
                                    upperLugCount, upperLugSpacing, upperHoleFromTop,
                                    numLowerLugs, lowerHoleSpacing, newLowerHoleFromBottom);

            logic.MyDisplayName = mSettings.Name;

            GameObject spreaderBarBody = logic.gameObject;

            // Reads the active hook's HookLogic, so the active hook must carry that component.
            GameObject hookSnapObj = RiggingController.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;
            if (hookSnapObj != null)
            {
                Vector3 pos = new Vector3(MathUtil.ConvertToMeters(mSettings.X), MathUtil.ConvertToMeters(mSettings.Y), MathUtil.ConvertToMeters(mSettings.Z));
                GameObject snapPosObj = Utilities.CreateObject("SpreaderPosObj", pos, Vector3.zero, Vector3.one, Jobsite.Instance.gameObject.transform);
                // These angles decide the direction of the Translate below, which works in the
                // helper's own space.
                snapPosObj.transform.localEulerAngles = new Vector3(mSettings.Tilt, mSettings.Rotation, mSettings.Angle);

                // Drop from the hook snap point to the bar's origin: the upper hole offset plus
                // half the depth, e.g. 0.1 m + 0.4 m × 0.5 = 0.3 m.
                float dist = upperHoleFromTop + depth * 0.5f;

                // Uses the helper's local position as an offset from the hook snap position, added
                // on x and subtracted on y and z.
                snapPosObj.transform.position = new Vector3(hookSnapObj.transform.position.x + snapPosObj.transform.localPosition.x,
                                                                           hookSnapObj.transform.position.y - snapPosObj.transform.localPosition.y,
                                                                           hookSnapObj.transform.position.z - snapPosObj.transform.localPosition.z);

                snapPosObj.transform.Translate(Vector3.down * dist);

                // The helper's position relative to the Jobsite is assigned as the bar's world
                // position.
                spreaderBarBody.transform.position = snapPosObj.transform.localPosition;
            }
            else
            {
                // Without a hook snap the coordinates are absolute; unlike the snatch block, no
                // height is subtracted.
                spreaderBarBody.transform.position = new Vector3(MathUtil.ConvertToMeters(mSettings.X), MathUtil.ConvertToMeters(mSettings.Y), MathUtil.ConvertToMeters(mSettings.Z));
            }

            spreaderBarBody.transform.localEulerAngles = new Vector3(mSettings.Tilt, mSettings.Rotation, mSettings.Angle);
            // Overwrites the name set earlier; a null or empty Name becomes "Spreaderbar".
            logic.MyDisplayName = string.IsNullOrEmpty(mSettings.Name) ? "Spreaderbar" : mSettings.Name;

            if (!string.IsNullOrEmpty(mSettings.Color))
            {
                logic.CurrentColor = ColorUtil.ColorFromHex(mSettings.Color);
            }

            // Only a bar flagged IsOriginal is added to the rigging controller's tracking.
            if (logic.IsOriginal)
            {
                var rigController = RiggingController.Instance;
                rigController.AddToTrack(logic.gameObject);
            }
            logic.Weight = mSettings.Weight.ToTons();
        }

        // The same scheme as the snatch block: one mirror per single axis, plus a diagonal XZ copy
        // only when both axes are set.
        if (mSettings.MirrorX)
        {
            MirrorSpreader(logic, SpreaderbarLogic.SpreaderbarMirrorAxis.X);
        }
        if (mSettings.MirrorZ)
        {
            MirrorSpreader(logic, SpreaderbarLogic.SpreaderbarMirrorAxis.Z);
        }
        if (mSettings.MirrorX && mSettings.MirrorZ)
        {
            MirrorSpreader(logic, SpreaderbarLogic.SpreaderbarMirrorAxis.XZ);
        }

        // Runs after every mirror exists, so none of them is left selected or highlighted.
        logic.UnselectAllMyMirrors();
        logic.SetNormalColors();

        // The name is the ID so lookups by ID, such as FindGameObjectInJobSite, can find the bar.
        logic.gameObject.name = mSettings.ID.ToString();
    }

    /// <summary>
    /// Each mirror comes from a fresh SpreaderParent prefab rather than a clone of the original;
    /// PostCopyInit receives the original's GameObject together with the axis.
    /// </summary>
    private void MirrorSpreader(SpreaderbarLogic OriginalSpreaderLogic, SpreaderbarLogic.SpreaderbarMirrorAxis axis)
    {
        var spreaderMirrorInstance = GameObject.Instantiate(Resources.Load("SpreaderParent") as GameObject, Jobsite.Instance.gameObject.transform);
        // GetComponentInChildren checks the root too, so the logic is found on either the root or
        // a child.
        SpreaderbarLogic mirrorSpreader = spreaderMirrorInstance.transform.GetComponentInChildren<SpreaderbarLogic>();

        mirrorSpreader.PostCopyInit(axis, OriginalSpreaderLogic.gameObject);

        switch (axis)
        {
            case SpreaderbarLogic.SpreaderbarMirrorAxis.X:
                OriginalSpreaderLogic.MMirrorXObject = mirrorSpreader.gameObject;
                break;
            case SpreaderbarLogic.SpreaderbarMirrorAxis.Z:
                OriginalSpreaderLogic.MMirrorZObject = mirrorSpreader.gameObject;
                break;
            case SpreaderbarLogic.SpreaderbarMirrorAxis.XZ:
                OriginalSpreaderLogic.MMirrorXZObject = mirrorSpreader.gameObject;
                break;
        }

        // Refreshes the original's mirrors after each new link.
        OriginalSpreaderLogic.UpdateMirrors();
    }
}
