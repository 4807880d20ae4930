/*
 * Builds one sling from two points in the parameter. Execute turns the points into world
 * positions, then CreateSling instantiates the Sling resource under the jobsite, attaches its two
 * snap targets and applies diameter, hitch, name and weight. When the active hook has a snap
 * object, the points become offsets from it instead of absolute positions. The object is renamed
 * to the parameter ID at the end, which is the ID RemoveObjectCommand searches for.
 */
using System;
using Battlehub.RTCommon;
using Rigging;
using UnityEngine;

public class AddSlingCommand : AbstractCommand
{
    private AddSlingParameter mSettings;

    public AddSlingCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddSlingParameter;
    }

    public override void Execute()
    {
        base.Execute();

        Vector3 sSnapPos = new Vector3(mSettings.RD_X, mSettings.RD_Y, mSettings.RD_Z).ToMeters();
        Vector3 eSnapPos = new Vector3(mSettings.RD_X2, mSettings.RD_Y2, mSettings.RD_Z2).ToMeters();
        // ActiveHook is read with no null check, so a hook must be active before this command
        // runs.
        GameObject hookSnapObj = IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().hookSnapObj;
        if (hookSnapObj != null)
        {
            // Offsets are added on X but subtracted on Y and Z, so a positive RD_Y places the
            // point below the snap object; for example, a snap at y = 10 with RD_Y converting to 2
            // gives y = 8.
            sSnapPos = new Vector3(hookSnapObj.transform.position.x + MathUtil.ConvertToMeters(mSettings.RD_X, false),
                                hookSnapObj.transform.position.y - MathUtil.ConvertToMeters(mSettings.RD_Y, false),
                                hookSnapObj.transform.position.z - MathUtil.ConvertToMeters(mSettings.RD_Z, false));
            eSnapPos = new Vector3(hookSnapObj.transform.position.x + MathUtil.ConvertToMeters(mSettings.RD_X2, false),
                                    hookSnapObj.transform.position.y - MathUtil.ConvertToMeters(mSettings.RD_Y2, false),
                                    hookSnapObj.transform.position.z - MathUtil.ConvertToMeters(mSettings.RD_Z2, false));
        }

        CreateSling(sSnapPos, eSnapPos, false, InputAxis.Vertical);
    }

    private void CreateSling(Vector3 start, Vector3 end, bool isMirror, InputAxis mirrorAxis)
    {
        GameObject newSling = (GameObject)GameObject.Instantiate(Resources.Load("Sling"), Jobsite.Instance.gameObject.transform);
        newSling.name = "newsling";
        newSling.transform.position = new Vector3(0, -9999, 0);

        SlingLogic sl = newSling.GetComponent<SlingLogic>();
        if (null != sl)
        {
            sl.Init(isMirror, mirrorAxis);

            // When start lies below end, the two points are swapped, so StartSnapTarget gets the
            // higher point; equal heights keep the given order.
            if (start.y < end.y)
            {
                sl.StartSnapTarget.transform.SetParent(Jobsite.Instance.gameObject.transform);
                sl.EndSnapTarget.transform.SetParent(Jobsite.Instance.gameObject.transform);
                sl.StartSnapTarget.AttachToTarget(end, sl);
                sl.EndSnapTarget.AttachToTarget(start, sl);
            }
            else
            {
                sl.StartSnapTarget.transform.SetParent(Jobsite.Instance.gameObject.transform);
                sl.EndSnapTarget.transform.SetParent(Jobsite.Instance.gameObject.transform);
                sl.StartSnapTarget.AttachToTarget(start, sl);
                sl.EndSnapTarget.AttachToTarget(end, sl);
            }

            sl.LayerDescription = BaseLogic.LayerType.SLINGS;
            sl.SetSlingCylindersActive(false);
            sl.UpdateDiameter(MathUtil.ConvertToMeters(mSettings.Width, false));
            sl.MyDisplayName = String.IsNullOrEmpty(mSettings.Name) ? "Sling" : mSettings.Name;
            // The wrap hitch is built only when NumWraps is positive; zero or a negative count
            // leaves a plain sling.
            if (mSettings.NumWraps > 0)
            {
                sl.CreateBasketChockerHitch(mSettings.WrapLegHeight.ToMeters(), mSettings.NumWraps, mSettings.WrapSpacing.ToMeters(), (WrapDirection)mSettings.WrapDirection);
            }
            sl.Weight = mSettings.Weight.ToTons();
        }

        newSling.name = mSettings.ID.ToString();
    }
}
