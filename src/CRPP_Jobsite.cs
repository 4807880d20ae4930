/*
 * Keeps the jobsite's objects in one array together with the index of the selected object, where
 * index 0 stands for no selection. Objects are looked up and selected by name or by ID, and new
 * names are made unique by counting up a numeric suffix. Removing an object shifts the later slots
 * down, shrinks the array, and moves the selection so it follows its object where it can.
 * Selection routines and lookups skip null slots. The world bounds are exposed as four vectors
 * that the class creates once and hands out by reference.
 */
using System;
using UnityEngine;
using Nova;
using static UnityStuff;

public class CRPP_Jobsite
{
    public bool FirstObjectIsPrimary = true;
    public CRPP_BaseObject[] Objects = new CRPP_BaseObject[1];

    // the currently selected object on the jobsite
    public int CurObjectIndex = 0;

    public CRPP_BaseObject CurObject {
        get {
            try {
                // Index 0 or below means nothing is selected, so slot 0 is never returned as the
                // current object.
                if (CurObjectIndex <= 0) return null;
                if (CurObjectIndex > Objects.Length) return null;
                return Objects[CurObjectIndex];
            } catch (Exception ex) { return null; }

        }
    }

    public void SetCurObject(string ObjName) {
        try {
            foreach (CRPP_BaseObject t in Objects)
            {
                CRPP_BaseObject EB = t;
                if (EB == null) continue;
                // Null names compare as empty, and the first match wins. A match in slot 0 gives
                // index 0, which reads as no selection.
                if ((EB.Name ?? "") == (ObjName ?? "")) {
                    CurObjectIndex = Array.IndexOf(Objects, EB);
                    return;
                }
            }
            // If no name matches, the selection is cleared.
            CurObjectIndex = 0;        
        } catch (Exception ex) { }

    }

    public void SetCurObjectByID(int ID) {
        try {
            // An ID of 0 or below clears the selection. An ID that matches nothing leaves the
            // current selection as it was.
            if (ID <= 0) { CurObjectIndex = 0; return; }
            foreach (CRPP_BaseObject t in Objects)
            {
                CRPP_BaseObject EB = t;
                if (EB == null) continue;
                if (EB.ID != ID) continue;
                CurObjectIndex = Array.IndexOf(Objects, EB);
                return;
            }
        } catch (Exception ex) { }
    }

    public CRPP_BaseObject GetObjectFromID(int ID) {
        try {
            // Unlike CurObject, this search includes slot 0.
            for (int ind = 0; ind <= Objects.Length - 1; ind++) {
                CRPP_BaseObject Obj = Objects[ind];
                if (Obj == null) continue;
                if (Obj.ID == ID) return Obj;
            }

            return null;
        } catch (Exception ex) { return null; }
    }

    public void RemoveObject(int ObjIndex = -1) {
        try {
            // The default of -1 means the currently selected object is removed.
            if (ObjIndex < 0) {
                if (CurObjectIndex <= 0) return;                    // nothing is selected
                ObjIndex = CurObjectIndex;
            }
            if (ObjIndex > Objects.Length) return;                  // object is not found
            Objects[ObjIndex] = new CRPP_BaseObject();                 // we do this, because if we simply delete the array slot,
                                                                    // the Finalize gets popped off the Unity thread, causing a
                                                                    // crash when some methods (like Destroy()) are called.
            for (int i = ObjIndex; i <= Objects.Length - 2; i++) {
                // Each later slot moves down one place, which leaves the last slot duplicated
                // until the resize drops it.
                Objects[i] = Objects[i + 1];
            }

            Array.Resize(ref Objects, Objects.Length - 1);                  // remove last empty element in the array

            // After removal the selection follows its object and is clamped to at least 1 and
            // at most the last slot.
            if (ObjIndex < CurObjectIndex) CurObjectIndex--;
            // Example: removing slot 1 of four while slot 3 is selected leaves index 2, which is
            // still the same object. Removing the selected last slot clamps the index to the new
            // last slot. If only slot 0 remains, the index ends at 0.
            if (CurObjectIndex < 1) CurObjectIndex = 1;
            if (CurObjectIndex > Objects.Length - 1) CurObjectIndex = Objects.Length - 1;
            
        } catch (Exception ex) { }
    }

    public string GetUniqueObjectName(string Prefix = "Obj") {
        try {
            int i = 1;
            // Tries Prefix1, Prefix2 and so on, returning the first name that no object uses
            // exactly. For example, if Obj1 and Obj3 exist, Obj2 is returned.
            while (true) {
                string S = Prefix + i;
                bool Found = false;
                foreach (CRPP_BaseObject t in Objects)
                {
                    CRPP_BaseObject OB = t;
                    if (OB == null) continue;
                    if ((OB.Name ?? "") != (S ?? "")) continue;
                    Found = true;
                    break;
                }

                if (!Found) return S;
                i++;
            }
        } catch (Exception ex) { return ""; }
    }

    public void RemoveObjectByDescription(string Description, ref CRPP_LiftPlanSettings Settings) {
        try {
            for (int ind = 1; ind <= Objects.Length - 1; ind++) {
                CRPP_BaseObject Obj = Objects[ind];
                if (Obj == null) continue;
                if ((Obj.Description ?? "") == (Description ?? "")) {
                    RemoveObject(ind);
                    // RemoveObject shifts and shrinks the array, so the loop stops after the first
                    // match instead of walking on over moved slots.
                    break;
                }
            }
        } catch (Exception ex) { }
    }

    /// <summary>
    /// The bounds getters return these same instances, so a change made through a getter is seen by
    /// every caller.
    /// </summary>
    private CRPP_Vector m_WorldMin = new CRPP_Vector();
    public CRPP_Vector WorldMin {
        get {
            try {
                return m_WorldMin;
            } catch (Exception ex) { return null; }
        }

    }
    private CRPP_Vector m_WorldMax = new CRPP_Vector();
    public CRPP_Vector WorldMax {
        get {
            try {
                return m_WorldMax;
            } catch (Exception ex) { return null; }
        }

    }

    private CRPP_Vector m_WorldMin_NoGround = new CRPP_Vector();
    public CRPP_Vector WorldMin_NoGround {
        get {
            try {
                return m_WorldMin_NoGround;
            } catch (Exception ex) { return null; }
        }

    }
    private CRPP_Vector m_WorldMax_NoGround = new CRPP_Vector();
    public CRPP_Vector WorldMax_NoGround {
        get {
            try {
                return m_WorldMax_NoGround;
            } catch (Exception ex) { return null; }
        }

    }
    public void MarkEntireJobsiteAsDirty() {
        try {
            foreach (CRPP_BaseObject t in Objects)
            {
                CRPP_BaseObject o = t;
                // Every non-null object is flagged, including slot 0.
                if (o != null) o.Dirty = DirtyFlag.Create;
            }
        } catch (Exception ex) { }
    }

    public void RemoveAllObjectsFromUnityScene(ref CRPP_LiftPlanSettings Settings) {
        try {
            foreach (CRPP_BaseObject t in Objects) {

            }
        } catch (Exception ex) { }
    }
}
