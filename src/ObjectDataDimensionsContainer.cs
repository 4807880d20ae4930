/*
 * Holds the per-object state for showing measurement displays: which of width, height/depth and
 * length are visible, which side each measurement faces, a lazily created scene object that groups
 * them, and a shared text offset. UpdateContainerState shows or hides that grouping object from
 * the three visibility flags and adds or removes the object from the event controller's
 * visible-dimensions set. SetHeightWidthDepth then turns on at most one display per measurement,
 * choosing it from the facing values. Round shapes put the length flag onto the width displays
 * instead. The X, Y and Z offset setters each store one axis and reapply all three axes to every
 * display.
 */
using UnityEngine;

[System.Serializable]
public class ObjectDataDimensionsContainer
{
 /// <summary>
 /// SetHeightWidthDepth tests widthFacing only against FACING_FRONT and lengthFacing only against
 /// FACING_LEFT, and it switches heightFacing over the four diagonal values alone.
 /// </summary>
 public enum CameraObjectView
 {
     FACING_LEFT,
     FACING_RIGHT,
     FACING_FRONT,
     FACING_BACK,
     FACING_FRONT_RIGHT,
     FACING_FRONT_LEFT,
     FACING_BACK_RIGHT,
     FACING_BACK_LEFT
 }

    private GameObject container;

    public GameObject Container
    {
        get
        {
            // Unity's overloaded == also treats a destroyed object as null, so reading Container
            // after it is destroyed makes a new empty GameObject, just as the first read does.
            if (container == null)
            {
                container = new GameObject();
            }

            return container;
        }

        set { container = value; }
    }

    /// <summary>
    /// UpdateMeasurementDisplays fills this in the fixed order w1, w2, h1 to h4, l1, l2, using
    /// whatever each field holds at that moment, null included.
    /// </summary>
    public System.Collections.Generic.List<DimensionMeasurementDisplay> measurementDisplays =
        new System.Collections.Generic.List<DimensionMeasurementDisplay>();

    public DimensionMeasurementDisplay w1MeasurementDisplay;
    public DimensionMeasurementDisplay w2MeasurementDisplay;
    public DimensionMeasurementDisplay h1MeasurementDisplay;
    public DimensionMeasurementDisplay h2MeasurementDisplay;
    public DimensionMeasurementDisplay h3MeasurementDisplay;
    public DimensionMeasurementDisplay h4MeasurementDisplay;
    public DimensionMeasurementDisplay l1MeasurementDisplay;
    public DimensionMeasurementDisplay l2MeasurementDisplay;

    /// <summary>
    /// IsContainerActive is true when any of these three flags is set.
    /// </summary>
    public bool isWidthVisible = false;
    public bool isHeightDepthVisible = false;
    public bool isLengthVisible = false;
    public bool isLocked = false;

    public CameraObjectView widthFacing = CameraObjectView.FACING_FRONT;
    public CameraObjectView heightFacing = CameraObjectView.FACING_FRONT_LEFT;
    public CameraObjectView lengthFacing;
    /// <summary>
    /// These two values are compared only with each other, in the round-shape branch of
    /// SetHeightWidthDepth, to decide whether widthFacing or lengthFacing chooses the display.
    /// </summary>
    public float lengthFacingValue = 0;
    public float widthFacingValue = 0;

    public bool isActive = true;
    public bool isActiveGlobal = true;

    public float offSetX = 0;
    public float offSetY = 0;
    public float offSetZ = 0;

    public bool isSphereOrCylinder = false;

    public ObjectDataDisplay objectDataDisplay;

    /// <summary>
    /// When true, UpdateContainerState hides the container whatever the flags say and leaves the
    /// controller's visible-dimensions set untouched.
    /// </summary>
    public bool bOverrideContainerState = false;

    public ObjectDataDimensionsContainer()
    {
        // The display fields are still unassigned when the constructor runs, so the list starts as
        // eight null entries. Call UpdateMeasurementDisplays again after the fields are assigned.
        UpdateMeasurementDisplays();
    }

    public void UpdateMeasurementDisplays()
    {
        // Clearing first keeps the list at exactly eight entries across repeated calls.
        measurementDisplays.Clear();
        measurementDisplays.Add(w1MeasurementDisplay);
        measurementDisplays.Add(w2MeasurementDisplay);
        measurementDisplays.Add(h1MeasurementDisplay);
        measurementDisplays.Add(h2MeasurementDisplay);
        measurementDisplays.Add(h3MeasurementDisplay);
        measurementDisplays.Add(h4MeasurementDisplay);
        measurementDisplays.Add(l1MeasurementDisplay);
        measurementDisplays.Add(l2MeasurementDisplay);
    }

    public void Init()
    {
        if (objectDataDisplay != null)
        {
            // Only Cylinder and Sphere count here. SetHeightWidthDepth also counts ZCylinder, so
            // for that shape the flag changes the next time that method runs.
            isSphereOrCylinder = MyShape(objectDataDisplay) == PossibleShapes.Cylinder ||
                                MyShape(objectDataDisplay) == PossibleShapes.Sphere;
        }
    }

    public void SetValuesFromWeb()
    {
        Init();
    }

    public void CreatContainer(string _name)
    {
        // For example, "Chair" gives "Chair_Dimensions Container". The tag must be defined in the
        // project's tag list, because Unity rejects unknown tags.
        Container.name = _name + "_Dimensions Container";
        Container.tag = "DimensionsContainer";
    }

    public void DestroyContainer()
    {
        // This goes through the property, so if no container exists yet, an empty one is created
        // just to be destroyed.
        Utilities.DestroyObject(Container);
    }

    public bool IsContainerActive()
    {
        return (isWidthVisible || isHeightDepthVisible || isLengthVisible);
    }

    public void UpdateContainerState(GameObject obj)
    {
        if (!bOverrideContainerState)
        {
            // This is recomputed on every call, so the container follows the flags as they are
            // now.
            Container.SetActive(IsContainerActive());

            if (IsContainerActive())
            {
                // The add or remove call runs on every call to this method, not only when
                // visibility changes.
                IXTELIXSingleton<A1ABHEventController>.Instance.AddObjectToVisibleDimensions(obj);
            }
            else
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.RemoveObjectFromVisibleDimensions(obj);
            }
        }
        else
        {
            Container.SetActive(false);
        }
    }

    private PossibleShapes MyShape(ObjectDataDisplay _objectDataDisplay)
    {
        // The object logic's shape takes precedence, and the base logic's shape is used only when
        // CurrentObjectLogic is null.
        return _objectDataDisplay.CurrentObjectLogic == null
            ? _objectDataDisplay.CurrentBaseLogic.MyShape
            : _objectDataDisplay.CurrentObjectLogic.MyShape;
    }


    // Used to enable/disable measurement displays
    public void SetHeightWidthDepth()
    {
        // Only w1 is checked. The other seven displays are dereferenced below without checks, so
        // all eight must be assigned together.
        if (w1MeasurementDisplay == null) return;

        if (IsContainerActive())
        {
            if (objectDataDisplay != null)
            {
                isSphereOrCylinder = MyShape(objectDataDisplay) == PossibleShapes.ZCylinder ||
                                    MyShape(objectDataDisplay) == PossibleShapes.Cylinder ||
                                    MyShape(objectDataDisplay) == PossibleShapes.Sphere;
            }

            // For round shapes the width displays show the length flag, and l1 and l2 stay off.
            // The larger facing value decides which facing is read. For example, with
            // widthFacingValue 0.8 and lengthFacingValue 0.3, widthFacing is read, and if it is
            // FACING_FRONT, w1 shows when isLengthVisible is set. A tie goes to width because the
            // test is >=.
            if (isSphereOrCylinder)
            {
                if (widthFacingValue >= lengthFacingValue)
                {
                    if (widthFacing == CameraObjectView.FACING_FRONT)
                    {
                        w1MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                        w2MeasurementDisplay.gameObject.SetActive(false);
                        l1MeasurementDisplay.gameObject.SetActive(false);
                        l2MeasurementDisplay.gameObject.SetActive(false);
                    }
                    else
                    {
                        w1MeasurementDisplay.gameObject.SetActive(false);
                        w2MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                        l1MeasurementDisplay.gameObject.SetActive(false);
                        l2MeasurementDisplay.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // lengthFacing FACING_LEFT maps to w1, and any other value maps to w2.
                    if (lengthFacing == CameraObjectView.FACING_LEFT)
                    {
                        w1MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                        w2MeasurementDisplay.gameObject.SetActive(false);
                        l1MeasurementDisplay.gameObject.SetActive(false);
                        l2MeasurementDisplay.gameObject.SetActive(false);
                    }
                    else
                    {
                        w1MeasurementDisplay.gameObject.SetActive(false);
                        w2MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                        l1MeasurementDisplay.gameObject.SetActive(false);
                        l2MeasurementDisplay.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Any facing other than FACING_FRONT selects w2.
                if (widthFacing == CameraObjectView.FACING_FRONT)
                {
                    w1MeasurementDisplay.gameObject.SetActive(isWidthVisible);
                    w2MeasurementDisplay.gameObject.SetActive(false);
                }
                else
                {
                    w1MeasurementDisplay.gameObject.SetActive(false);
                    w2MeasurementDisplay.gameObject.SetActive(isWidthVisible);
                }
            }

            // FRONT_LEFT maps to h4, FRONT_RIGHT to h2, BACK_LEFT to h3 and BACK_RIGHT to h1. Any
            // other heightFacing value matches no case and leaves h1 to h4 in their previous
            // state.
            switch (heightFacing)
            {
                case CameraObjectView.FACING_FRONT_LEFT:
                    h1MeasurementDisplay.gameObject.SetActive(false);
                    h2MeasurementDisplay.gameObject.SetActive(false);
                    h3MeasurementDisplay.gameObject.SetActive(false);
                    h4MeasurementDisplay.gameObject.SetActive(isHeightDepthVisible);
                    break;

                case CameraObjectView.FACING_FRONT_RIGHT:
                    h1MeasurementDisplay.gameObject.SetActive(false);
                    h2MeasurementDisplay.gameObject.SetActive(isHeightDepthVisible);
                    h3MeasurementDisplay.gameObject.SetActive(false);
                    h4MeasurementDisplay.gameObject.SetActive(false);
                    break;

                case CameraObjectView.FACING_BACK_LEFT:
                    h1MeasurementDisplay.gameObject.SetActive(false);
                    h2MeasurementDisplay.gameObject.SetActive(false);
                    h3MeasurementDisplay.gameObject.SetActive(isHeightDepthVisible);
                    h4MeasurementDisplay.gameObject.SetActive(false);
                    break;

                case CameraObjectView.FACING_BACK_RIGHT:
                    h1MeasurementDisplay.gameObject.SetActive(isHeightDepthVisible);
                    h2MeasurementDisplay.gameObject.SetActive(false);
                    h3MeasurementDisplay.gameObject.SetActive(false);
                    h4MeasurementDisplay.gameObject.SetActive(false);
                    break;
            }

            // Round shapes skip this block because their l1 and l2 were already switched off
            // above.
            if (!isSphereOrCylinder)
            {
                // FACING_LEFT selects l1, and any other value selects l2.
                if (lengthFacing == CameraObjectView.FACING_LEFT)
                {
                    l1MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                    l2MeasurementDisplay.gameObject.SetActive(false);
                }
                else
                {
                    l1MeasurementDisplay.gameObject.SetActive(false);
                    l2MeasurementDisplay.gameObject.SetActive(isLengthVisible);
                }
            }
        }
        else
        {
            // With all three flags off, all eight displays are hidden whatever the shape or
            // facing.
            w1MeasurementDisplay.gameObject.SetActive(false);
            w2MeasurementDisplay.gameObject.SetActive(false);
            l1MeasurementDisplay.gameObject.SetActive(false);
            l2MeasurementDisplay.gameObject.SetActive(false);
            h1MeasurementDisplay.gameObject.SetActive(false);
            h2MeasurementDisplay.gameObject.SetActive(false);
            h3MeasurementDisplay.gameObject.SetActive(false);
            h4MeasurementDisplay.gameObject.SetActive(false);
        }
    }

    // TEXT POSITION LOGIC

    // Used to reset text position back to default
    public void ResetTextPosition()
    {
        // Each setter reapplies all three axes, so OffsetText runs three times here. The end state
        // is a zero offset on every display.
        OffsetDimensionTextX(0);
        OffsetDimensionTextY(0);
        OffsetDimensionTextZ(0);
    }

    // Used to set individual measurement displays text area positioning. Horizontal, vertical, and depth.
    private void SetTextPosition(DimensionMeasurementDisplay measurementDisplay, Vector3 adjustedPosition)
    {
        // This passes straight through to the display, so a null display throws here.
        measurementDisplay.SetAdjustedTextPosition(adjustedPosition);
    }

    // Used to horizontally offset all measurement display text areas
    public void OffsetDimensionTextX(float _offsetValue)
    {
        // Only X changes. The stored Y and Z are kept and reapplied.
        offSetX = _offsetValue;
        OffsetText();
    }

    // Used to Vertically offset all measurement display text areas
    public void OffsetDimensionTextY(float _offsetValue)
    {
        // Only Y changes. X and Z keep their stored values.
        offSetY = _offsetValue;
        OffsetText();
    }

    // Used to offset all measurement displays text areas Depthwise
    public void OffsetDimensionTextZ(float _offsetValue)
    {
        // Only Z changes. X and Y keep their stored values.
        offSetZ = _offsetValue;
        OffsetText();
    }

    // Used to update each measurement displays text offset with a new set of values
    public void OffsetText()
    {
        // The X sign is flipped for w1, h2 and h4, while Y and Z pass through unchanged for all
        // eight displays. For example, offSetX 0.5 gives w1 (-0.5, y, z) and w2 (0.5, y, z), so
        // the two displays of each pair shift in opposite X directions.
        SetTextPosition(w1MeasurementDisplay, new Vector3(-offSetX, offSetY, offSetZ));
        SetTextPosition(w2MeasurementDisplay, new Vector3(offSetX, offSetY, offSetZ));
        SetTextPosition(h1MeasurementDisplay, new Vector3(offSetX, offSetY, offSetZ));
        SetTextPosition(h2MeasurementDisplay, new Vector3(-offSetX, offSetY, offSetZ));
        SetTextPosition(h3MeasurementDisplay, new Vector3(offSetX, offSetY, offSetZ));
        SetTextPosition(h4MeasurementDisplay, new Vector3(-offSetX, offSetY, offSetZ));
        SetTextPosition(l1MeasurementDisplay, new Vector3(offSetX, offSetY, offSetZ));
        SetTextPosition(l2MeasurementDisplay, new Vector3(offSetX, offSetY, offSetZ));
    }
    //TEXT POSITION LOGIC
}
