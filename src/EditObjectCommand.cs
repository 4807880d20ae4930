/// <summary>
/// Applies a JSON edit to a placed object once it can be found. Execute hands DelayExecution and a
/// readiness check to FunctionDelayer, which decides when the edit runs. DelayExecution resolves
/// the object, clones its parameters, and overlays the JSON. It then raises ObjectEdited only when
/// WasTransformChanged finds a size or position difference, and afterwards refreshes dimension
/// lines, the data panel and support lines. Custom dimensions skip all of this and are redrawn
/// through CustomDimensionsManager.
/// </summary>
public class EditObjectCommand : AbstractCommand
{
    private BaseObjectSettingsParameter mOldSettings;
    private BaseObjectSettingsParameter mObjectParameters;
    private string mParamString;
    private UnityEngine.GameObject mSelectedGO;

    public static event System.Action<UnityEngine.GameObject, BaseObjectSettingsParameter> ObjectEdited;

    public EditObjectCommand(AbstractParameter aParameters, string aParamString) : base(aParameters)
    {
        mOldSettings = mObjectParameters;
        mObjectParameters = aParameters as BaseObjectSettingsParameter;
        mParamString = aParamString;
    }

    /// <summary>
    /// Compares the settings saved in DelayExecution with the parameter the command was built with.
    /// The nine size, angle and rotation fields are checked only when both are
    /// WidthHeightLengthSettingsParameter. Position X/Y/Z is checked for any pair of non-null
    /// settings.
    /// </summary>
    private bool WasTransformChanged()
    {
        mSelectedGO = Jobsite.Instance.FindGameObjectInJobSite(mObjectParameters.ID.ToString());
        if (mSelectedGO != null)
        {
            var width = mOldSettings as WidthHeightLengthSettingsParameter;
            var paramWidth = mObjectParameters as WidthHeightLengthSettingsParameter;
            if (width != null && paramWidth != null)
            {
                if (width.X != paramWidth.X ||
                    width.Y != paramWidth.Y ||
                    width.Z != paramWidth.Z ||
                    width.ComplexLength != paramWidth.ComplexLength ||
                    width.ComplexWidth != paramWidth.ComplexWidth ||
                    width.ComplexDepth != paramWidth.ComplexDepth ||
                    width.Angle != paramWidth.Angle ||
                    width.Rotation != paramWidth.Rotation ||
                    width.RotationX != paramWidth.RotationX)
                {
                    return true;
                }
            }
            if (mOldSettings != null && mObjectParameters != null)
            {
                if (mOldSettings.X != mObjectParameters.X)
                {
                    return true;
                }
                if (mOldSettings.Y != mObjectParameters.Y)
                {
                    return true;
                }
                if (mOldSettings.Z != mObjectParameters.Z)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void Execute()
    {
        base.Execute();

        // The predicate passed is the negation of ReadyForSelection, so readiness is re-evaluated
        // by FunctionDelayer rather than here.
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(() => DelayExecution(), () => !ReadyForSelection());
    }

    public void DelayExecution()
    {
        mSelectedGO = Jobsite.Instance.FindGameObjectInJobSite(mObjectParameters.ID.ToString());
        IXTELIXSingleton<DuplicateManager>.Instance.CheckIncomingID(mObjectParameters.ID);
        // Objects outside the jobsite are found by their GameObject name. Those tagged Text are
        // edited like jobsite objects, CustomDimension ones are redrawn and end the edit, and any
        // other tag ends it silently.
        if (mSelectedGO == null)
        {
            var dataDisplayGO = UnityEngine.GameObject.Find(mObjectParameters.ID.ToString());
            if (dataDisplayGO != null && dataDisplayGO.tag == "Text")
            {
                mSelectedGO = dataDisplayGO;
            }
            else if (dataDisplayGO != null && dataDisplayGO.tag == "CustomDimension")
            {
                var customDimensionParam = mObjectParameters as DimensionsSettingsParameter;
                IXTELIXSingleton<CustomDimensionsManager>.Instance.DrawLineFromWebsite(customDimensionParam, mObjectParameters.Description);
                return;
            }
            else
                return;
        }
        else if (mSelectedGO.tag == "CustomDimension")
        {
            var customDimensionParam = mObjectParameters as DimensionsSettingsParameter;
            IXTELIXSingleton<CustomDimensionsManager>.Instance.DrawLineFromWebsite(customDimensionParam, mObjectParameters.Description);
            return;
        }
        BasicObjectLogic l = mSelectedGO.GetComponent<BasicObjectLogic>();
        // Saved before the new settings are assigned so WasTransformChanged can compare the
        // object's previous settings against the incoming parameter.
        mOldSettings = l.Settings;
        // The clone keeps the live parameters untouched while PopulateObject overwrites only the
        // fields named in the JSON; fields absent from it keep their current values.
        object logicTempParam = UnityUtils.CloneObject(l.Parameters as BaseObjectSettingsParameter);
        JsonUtil.PopulateObject(ref logicTempParam, mParamString);
        l.Settings = logicTempParam as BaseObjectSettingsParameter;
        l.wasEdited = true;
        l.RecomputeBounds();

        if (WasTransformChanged())
        {
            ObjectEdited?.Invoke(mSelectedGO, mObjectParameters);
        }
        ObjectDataDisplay panelData = mSelectedGO.GetComponent<ObjectDataDisplay>();
        if (panelData != null)
        {
            panelData.UpdateDimensionLines();
            // The data panel is refreshed only for non-Complex shapes that are currently selected,
            // while dimension lines are updated for any object carrying ObjectDataDisplay.
            if (l.MyShape != PossibleShapes.Complex)
            {
                if (IXTELIXSingleton<A1ABHEventController>.Instance.IsSelected(mSelectedGO))
                {
                    IXTELIXSingleton<A1ABHEventController>.Instance.UpdateObjectDataDisplayPanel(panelData);
                }
            }
        }
        SupportLinesLogic logic = mSelectedGO.GetComponent<SupportLinesLogic>();
        if (logic != null)
        {
            logic.UpdateAllLineEnds();
        }
    }

    /// <summary>
    /// Also stores the lookup result in mSelectedGO. A jobsite GroundObject counts as ready only
    /// once it has ObjectDataDisplay, and any other jobsite tag is ready immediately. Objects found
    /// only by name are ready unless tagged Load or GroundObject, and an ID matching nothing is
    /// never ready.
    /// </summary>
    public bool ReadyForSelection()
    {
        mSelectedGO = Jobsite.Instance.FindGameObjectInJobSite(mObjectParameters.ID.ToString());
        if (mSelectedGO != null)
        {
            if (mSelectedGO.tag == "GroundObject")
            {
                if (mSelectedGO.GetComponent<ObjectDataDisplay>() != null)
                {
                    return true;
                }
            }
            else
                return true;
        }
        else if (mSelectedGO == null)
        {
            mSelectedGO = UnityEngine.GameObject.Find(mObjectParameters.ID.ToString());
            if (mSelectedGO != null)
            {
                if (mSelectedGO.tag != "Load" && mSelectedGO.tag != "GroundObject")
                {
                    return true;
                }
            }
        }
        return false;
    }
}
