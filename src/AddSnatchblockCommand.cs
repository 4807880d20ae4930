/*
 * Builds a snatch block in the scene from an AddSnatchblockParameter. Execute runs the base
 * command, then CreateSnatchblock instantiates the KingSnatchBlock prefab and sizes it. It places
 * the block below the active hook's snap object when one exists, otherwise at absolute
 * coordinates. Lengths pass through MathUtil.ConvertToMeters, but the three angles are applied
 * unchanged as Euler degrees. After colour is set, CreateMirrors clones the block once per
 * requested mirror and stores each clone in the original's mirror fields. newSnatchGO and
 * snatchBlockLogic hold the new block so the mirror helpers can reach it.
 */
using Battlehub.RTCommon;
using Rigging;
using UnityEngine;

public class AddSnatchblockCommand : AbstractCommand
{
    /// <summary>
    /// An as-cast; a parameter of another type leaves this null, and CreateSnatchblock then throws
    /// on its first mSettings access.
    /// </summary>
    private AddSnatchblockParameter mSettings;
    GameObject newSnatchGO;
    SnatchBlockLogic snatchBlockLogic;

    public AddSnatchblockCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddSnatchblockParameter;

    }

    public override void Execute()
    {
        base.Execute();

        CreateSnatchblock();
    }

    private void CreateSnatchblock()
    {
        // Resources.Load returns null when no prefab exists at this path, and Instantiate then
        // throws.
        GameObject objectToBeCreated = Resources.Load("KingSnatchBlock") as GameObject;
        newSnatchGO = GameObject.Instantiate(objectToBeCreated) as GameObject;
        snatchBlockLogic = newSnatchGO.GetComponent<SnatchBlockLogic>();

        snatchBlockLogic.CreateSnatchblockFromFile(mSettings.Size, mSettings.Diameter, false);

        // A null or empty Name falls back to "Snatch Block".
        snatchBlockLogic.MyDisplayName = string.IsNullOrEmpty(mSettings.Name) ? "Snatch Block" : mSettings.Name;

        // Reads the active hook's HookLogic, so the active hook must carry that component.
        GameObject hookSnapObj = RiggingController.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;
        if (hookSnapObj != null)
        {
            var pos = new Vector3(MathUtil.ConvertToMeters(mSettings.X), MathUtil.ConvertToMeters(mSettings.Y), MathUtil.ConvertToMeters(mSettings.Z));
            var snapPosObj = Utilities.CreateObject("SnatchPosObj", pos, Vector3.zero, Vector3.one, Jobsite.Instance.gameObject.transform);
            // The helper's local angles matter because Translate below moves in the helper's own
            // space.
            snapPosObj.transform.localEulerAngles = new Vector3(mSettings.Tilt, mSettings.Rotation, mSettings.Angle);

            // Gap between snap point 2 and the block's origin; the helper is later lowered by this
            // amount.
            var distanceFromSnapPointToCenter = Vector3.Distance(snatchBlockLogic.snapPoints[2].transform.position, snatchBlockLogic.transform.position);

            // X is added to the hook position, while Y and Z are subtracted: hook (1, 10, 2) with
            // converted offsets (0.5, 1, 0.5) gives (1.5, 9, 1.5).
            snapPosObj.transform.position = new Vector3(hookSnapObj.transform.position.x + MathUtil.ConvertToMeters(mSettings.X),
                                                                         hookSnapObj.transform.position.y - MathUtil.ConvertToMeters(mSettings.Y),
                                                                         hookSnapObj.transform.position.z - MathUtil.ConvertToMeters(mSettings.Z));
            // Translate defaults to Space.Self, so "down" follows the tilt, rotation and angle set
            // above, not world down.
            snapPosObj.transform.Translate(Vector3.down * distanceFromSnapPointToCenter);

            // The helper's position relative to the Jobsite transform is assigned as the block's
            // world position.
            newSnatchGO.transform.position = snapPosObj.transform.localPosition;
        }
        else
        {
            // Without a hook snap the coordinates are absolute, with Y lowered by Size: Y 10 and
            // Size 2, both converted, give Y 8.
            snatchBlockLogic.transform.position = new Vector3(MathUtil.ConvertToMeters(mSettings.X),
                                                                           MathUtil.ConvertToMeters(mSettings.Y) - MathUtil.ConvertToMeters(mSettings.Size),
                                                                           MathUtil.ConvertToMeters(mSettings.Z));
        }

        // Rotation is applied after either placement branch, so both branches end with the same
        // orientation.
        snatchBlockLogic.transform.localEulerAngles = new Vector3(mSettings.Tilt, mSettings.Rotation, mSettings.Angle);

        // With no Color given, the prefab's own colour is kept.
        if (!string.IsNullOrEmpty(mSettings.Color))
        {
            snatchBlockLogic.CurrentColor = ColorUtil.ColorFromHex(mSettings.Color);
        }

        // Mirrors are cloned after position and rotation are set, so each Instantiate copy starts
        // from that transform.
        CreateMirrors();

        // Reset colors to normal                
        snatchBlockLogic.SetNormalColors();
        snatchBlockLogic.UnselectAllMyMirrors();

        // The rename comes after mirroring, so only the original carries the ID as its name;
        // clones keep the name Instantiate gave them.
        newSnatchGO.name = mSettings.ID.ToString();

        snatchBlockLogic.Weight = mSettings.Weight.ToTons();
    }

    /// <summary>
    /// Requesting both MirrorX and MirrorZ yields three clones (X, Z and the diagonal); requesting
    /// one yields one; requesting neither yields none.
    /// </summary>
    private void CreateMirrors()
    {
        if (mSettings.MirrorX)
        {
            MirrorSnatchblock(InputAxis.X);
        }
        if (mSettings.MirrorZ)
        {
            MirrorSnatchblock(InputAxis.Z);
        }
        if (mSettings.MirrorX && mSettings.MirrorZ)
        {
            // InputAxis.Y stands for the diagonal copy and is stored in MMirrorXZObject below.
            MirrorSnatchblock(InputAxis.Y);
        }
    }

    private void MirrorSnatchblock(InputAxis axis)
    {
        // Clones the original block, not an earlier mirror, and parents the clone under the
        // Jobsite.
        GameObject prefab = GameObject.Instantiate<GameObject>(snatchBlockLogic.gameObject, Jobsite.Instance.gameObject.transform);
        // GetComponentInChildren also checks the clone's root, so the component is found whether
        // it sits on the root or on a child.
        SnatchBlockLogic newSnatch = prefab.transform.GetComponentInChildren<SnatchBlockLogic>();

        newSnatch.PostCopyInit(axis, snatchBlockLogic.gameObject);

        switch (axis)
        {
            case InputAxis.X:
                snatchBlockLogic.MMirrorXObject = newSnatch.gameObject;
                break;
            case InputAxis.Z:
                snatchBlockLogic.MMirrorZObject = newSnatch.gameObject;
                break;
            case InputAxis.Y:
                snatchBlockLogic.MMirrorXZObject = newSnatch.gameObject;
                break;
        }

        // Called after each link, so the original refreshes its mirrors once per clone.
        snatchBlockLogic.UpdateMirrors();
    }
}
