/*
 * Tracks whether data needs saving, using a three-state flag passed by reference. SetupDirtyFlag
 * never turns Create into Dirty, so a new record stays Create until it is set to Clean.
 * CheckIfArrayIsDirty can only mark Dirty, never Clean. It marks Dirty when exactly one array is
 * null, when the upper bounds differ, or when any element pair fails Equals. Exceptions are caught
 * and ignored, which leaves the flag unchanged.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using Battlehub.UIControls;

public class UnityStuff
{
    public enum DirtyFlag { Clean = 0, Dirty = 1, Create = 2 };


    public static void SetDirtyFlag(ref DirtyFlag DirtyFlag, DirtyFlag NewValue)
    {
        try
        {
            // Create plus Dirty stays Create, while Dirty plus Clean becomes Clean.
            if (DirtyFlag == DirtyFlag.Create && NewValue == DirtyFlag.Dirty)
            {
                return;
            }
            DirtyFlag = NewValue;
        }
        catch (Exception)
        {
        }
        finally { }
    }

    public static void CheckIfArrayIsDirty(ref DirtyFlag DirtyFlag, Array Array1, Array Array2)
    {
        try
        {
            // When both arrays are null they count as equal, and the flag is left alone.
            if (Array1 == null & Array2 == null)
            {
            }
            else
            {
                if (Array1 == null | Array2 == null)
                {
                    SetDirtyFlag(ref DirtyFlag, DirtyFlag.Dirty);
                }
                else if (Array1.GetUpperBound(0) != Array2.GetUpperBound(0))
                {
                    SetDirtyFlag(ref DirtyFlag, DirtyFlag.Dirty);
                }
                else
                {
                    var loopTo = Array1.GetUpperBound(0);
                    for (int index = Array1.GetLowerBound(0); index <= loopTo; index++)
                    {
                        // The comparison stops at the first mismatch. A null element in Array1
                        // throws here and is caught below, so the flag keeps its earlier value.
                        if (!Array1.GetValue(index).Equals(Array2.GetValue(index)))
                        {
                            SetDirtyFlag(ref DirtyFlag, DirtyFlag.Dirty);
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        finally { }
    }
}
