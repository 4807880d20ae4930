/*
 * Lets the user drag parts of the active crane with the runtime editor's handles and then posts
 * the result. Each Toggle method exposes one part (base, boom, slewing or rigging) to the editor.
 * It may add LockAxes, selects the part, turns on a move or rotate handle and records
 * activeCraneComponent. When a drag ends, the OnEnd handlers read that part's transform and send
 * it through the web calls, after clearing the top/bottom bar's UpdatedSinceLastPost flag. Only
 * one part is exposed at a time: AddExposeToEditor releases the previous part through
 * RemoveFromEditorCheck, using exposingObject and activeCraneComponent as shared state.
 */
using System.Linq;
using Battlehub.RTCommon;
using UnityEngine;

public class EditCraneManager : MonoBehaviour
{
    private GameObject FindActiveLoad()
    {
        // Returns the first object tagged Load whose crane parent equals ActiveCraneID, or null
        // when there is none.
        var loads = GameObject.FindGameObjectsWithTag("Load").ToList();
        for (int i = 0; i < loads.Count; i++)
            if (Utilities.FindCraneParent(loads[i].transform) == GlobalSettings.ActiveCraneID)
                return loads[i];
        return null;
    }


    /// <summary>
    /// CRANE and CARRIER both map to the crane base. CRANE uses the move handle, while CARRIER uses
    /// the rotate handle.
    /// </summary>
    public enum CraneComponent
    {
        NONE,
        CRANE,
        BOOM,
        SWING,
        CARRIER,
        LOAD
    }
    public CraneComponent activeCraneComponent;
    /// <summary>
    /// Holds the part being exposed, so RemoveFromEditorCheck can tell whether the previous part is
    /// the same object.
    /// </summary>
    private GameObject exposingObject;

    private void RemoveFromEditorCheck()
    {
        GameObject activeExposable = null;
        // Maps the current component to its object. With NONE the object stays null and
        // RemoveExposeToEditor returns at once.
        switch (activeCraneComponent)
        {
            case CraneComponent.CRANE:
                activeExposable = GlobalSettings.ActiveCrane.Base;
                break;
            case CraneComponent.BOOM:
                activeExposable = GlobalSettings.ActiveCrane.Boom;
                break;
            case CraneComponent.SWING:
                activeExposable = GlobalSettings.ActiveCrane.Slewing;
                break;
            case CraneComponent.CARRIER:
                activeExposable = GlobalSettings.ActiveCrane.Base;
                break;
            case CraneComponent.LOAD:
                activeExposable = GlobalSettings.ActiveCrane.Rigging;
                break;
            case CraneComponent.NONE:
                break;
        }

        // When switching between CRANE and CARRIER the object is the same base, so nothing is
        // removed and the existing ExposeToEditor and LockAxes are reused.
        if (activeExposable != exposingObject)
            RemoveExposeToEditor(activeExposable);
    }

    public void ToggleMoveCrane(bool toggleMoveCrane)
    {
        GameObject crane = GlobalSettings.ActiveCrane.Base;
        // When the flag is false, the part's editor components are removed and the state goes back
        // to NONE with no handle.
        if (toggleMoveCrane)
        {
            AddExposeToEditor(crane);
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Move, true);
            activeCraneComponent = CraneComponent.CRANE;
        }
        else
            RemoveExposeToEditor(crane);
    }

    public void ToggleMoveBoom(bool toggleMoveCrane)
    {
        GameObject crane = GlobalSettings.ActiveCrane.Boom;
        if (toggleMoveCrane)
        {
            // An existing LockAxes is reused, otherwise one is added. The boom sets RotationFree,
            // RotationX and RotationY, while the swing and carrier set RotationFree, RotationX and
            // RotationZ.
            LockAxes la = crane.GetComponent<LockAxes>();
            if (la == null)
                la = crane.AddComponent<LockAxes>();

            la.RotationFree = true;
            la.RotationX = true;
            la.RotationY = true;

            AddExposeToEditor(crane);
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Rotate, true);
            activeCraneComponent = CraneComponent.BOOM;
        }
        else
            RemoveExposeToEditor(crane);
    }

    public void ToggleRotateSwingAngle(bool toggleMoveCrane)
    {
        GameObject crane = GlobalSettings.ActiveCrane.Slewing;
        if (toggleMoveCrane)
        {
            LockAxes la = crane.GetComponent<LockAxes>();
            if (la == null)
                la = crane.AddComponent<LockAxes>();

            la.RotationFree = true;
            la.RotationX = true;
            la.RotationZ = true;

            AddExposeToEditor(crane);
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Rotate, true);
            activeCraneComponent = CraneComponent.SWING;
        }
        else
            RemoveExposeToEditor(crane);
    }

    public void ToggleRotateCarrierAngle(bool toggleMoveCrane)
    {
        GameObject crane = GlobalSettings.ActiveCrane.Base;
        if (toggleMoveCrane)
        {
            LockAxes la = crane.GetComponent<LockAxes>();
            if (la == null)
                la = crane.AddComponent<LockAxes>();

            la.RotationFree = true;
            la.RotationX = true;
            la.RotationZ = true;

            AddExposeToEditor(crane);
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Rotate, true);
            activeCraneComponent = CraneComponent.CARRIER;
        }
        else
            RemoveExposeToEditor(crane);
    }

    public void ToggleMoveLoad(bool toggleMoveCrane)
    {
        GameObject crane = GlobalSettings.ActiveCrane.Rigging;
        if (toggleMoveCrane)
        {
            AddExposeToEditor(crane);
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Move, true);
            activeCraneComponent = CraneComponent.LOAD;
        }
        else
            RemoveExposeToEditor(crane);
    }

    /// <summary>
    /// The previous part is released before the new one is exposed. RemoveFromEditorCheck may reset
    /// activeCraneComponent to NONE, so callers must assign the new component after this call.
    /// </summary>
    private void AddExposeToEditor(GameObject obj)
    {
        // A null part leaves all state unchanged, but the Toggle caller still sets the handle and
        // the component afterwards.
        if (obj == null) return;

        exposingObject = obj;
        RemoveFromEditorCheck();
        ExposeToEditor obe = obj.GetComponent<ExposeToEditor>();
        if (obe == null)
            obe = obj.AddComponent<ExposeToEditor>();

        // Only transforming is allowed. Inspecting, duplicating, deleting, renaming and prefab
        // creation are all turned off.
        obe.CanTransform = true;
        obe.CanInspect = false;
        obe.CanDuplicate = false;
        obe.CanDelete = false;
        obe.CanRename = false;
        obe.CanCreatePrefab = false;
        obe.ShowSelectionGizmo = true;
        obe.AddColliders = false;
        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(obj);
        // Selection is turned off after selecting this part so no other object can be picked
        // during the edit. RemoveExposeToEditor turns it back on.
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
    }

    private void RemoveExposeToEditor(GameObject obj)
    {
        if (obj == null) return;
        ExposeToEditor obe = obj.GetComponent<ExposeToEditor>();
        // Destroy takes effect at the end of the frame, as usual in Unity.
        if (obe != null)
            Destroy(obe);
        LockAxes la = obj.GetComponent<LockAxes>();
        if (la != null)
            Destroy(la);
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        activeCraneComponent = CraneComponent.NONE;
        IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.None, true);
    }

    public void OnEndPositionHandleDrag()
    {
        var topBottomBar = FindObjectOfType<NovaEditors.TopAndBottomBar>();

        // Only CRANE and LOAD are handled here. Rotation parts post through
        // OnEndRotationHandleDrag.
        switch (activeCraneComponent)
        {
            case CraneComponent.CRANE:
                topBottomBar.UpdatedSinceLastPost = false;
                // The base position is converted with ToFeet and sent together with the active
                // crane's ID.
                Vector3 pos = GlobalSettings.ActiveCrane.Base.transform.position.ToFeet();
                URILibrary.SetCraneLocation(GlobalSettings.ActiveCraneID, pos.x, pos.y, pos.z);
                break;
            case CraneComponent.LOAD:
                topBottomBar.UpdatedSinceLastPost = false;
                GameObject posObj = GlobalSettings.ActiveCrane.Rigging;
                GameObject loadObj = FindActiveLoad();
                if (loadObj == null) break;
                Vector3 loadpos = posObj.transform.position;
                float origloadTopY = loadObj.transform.position.y;
                float origloadHeight = loadObj.GetObjectLHW().y;
                // The bottom is the load's Y position minus half its height. For example, a Y of
                // 10 and a height of 4 give 8.
                float origloadBottomY = origloadTopY - (origloadHeight / 2);
                // X and Z come from the rigging and Y from the load bottom. Z is negated before
                // sending, which converts between scene and server axis conventions.
                // FindActiveLoad can return null, which is handled above.
                WebCallsUtil.EditLoad(new Vector3(loadpos.x, origloadBottomY, -loadpos.z).ToFeet());
                break;
        }
    }

    public void OnEndRotationHandleDrag()
    {
        var topBottomBar = FindObjectOfType<NovaEditors.TopAndBottomBar>();

        // The boom sends its raw local Z angle. The swing and carrier pass their local Y angle
        // through GetTrueAngle and format it with three decimals, so 12.3456 becomes "12.346".
        switch (activeCraneComponent)
        {
            case CraneComponent.BOOM:
                topBottomBar.UpdatedSinceLastPost = false;
                Vector3 rot = GlobalSettings.ActiveCrane.Boom.transform.localEulerAngles;
                WebCallsUtil.EditBoom(rot.z.ToString());
                break;
            case CraneComponent.SWING:
                topBottomBar.UpdatedSinceLastPost = false;
                float swingTrueAngle = GlobalSettings.ActiveCrane.Slewing.transform.localEulerAngles.y.GetTrueAngle();
                WebCallsUtil.EditSwing(swingTrueAngle.ToString("f3"));
                break;
            case CraneComponent.CARRIER:
                topBottomBar.UpdatedSinceLastPost = false;
                float carrierTrueAngle = GlobalSettings.ActiveCrane.Base.transform.localEulerAngles.y.GetTrueAngle();
                WebCallsUtil.EditCarrier(carrierTrueAngle.ToString("f3"));
                break;
        }
    }
}
