/*
 * Holds a spreader bar's lifting lugs and keeps mirrored copies of the bar in step. At Start it
 * gathers lug components from its direct children and has each one draw its measurements; those
 * lugs read each other back through liftingLugDataDisplays. The mirror handlers use a
 * SpreaderBarMirrorXZ on the parent. A King re-targets its Pawns to itself, and selecting a
 * non-King bar makes it the King.
 */
using System.Collections.Generic;
using UnityEngine;
using Battlehub.RTHandles;
using Battlehub.Dispatcher;
public class SpreaderBarDataDisplay : MonoBehaviour
{
    public bool MBShowDimensions { get => m_bShowDimensions; set => m_bShowDimensions = value; }
    public List<LiftingLugDataDisplay> liftingLugDataDisplays = new List<LiftingLugDataDisplay>();

    bool m_bShowDimensions = true;

    void Start()
    {
        UpdateLiftingLugs();
    }

    private void OnTransformChanged()
    {
        SpreaderBarMirrorXZ myMirrorXZInfo = transform.parent.GetComponent<SpreaderBarMirrorXZ>();
        // Only a King with at least one pawn re-targets its pawns to this bar.
        if (null != myMirrorXZInfo && myMirrorXZInfo.King && null != myMirrorXZInfo.Pawns && myMirrorXZInfo.Pawns.Count > 0)
        {
            foreach (SpreaderBarMirrorXZ pawn in myMirrorXZInfo.Pawns)
            {
                Debug.Log("Mirroring: " + pawn.name);
                pawn.SetMirrorTarget(this.gameObject, false);
            }
        }
    }

    void OnSelected(bool bFromWeb)
    {
        SpreaderBarMirrorXZ myMirrorXZInfo = transform.parent.GetComponent<SpreaderBarMirrorXZ>();
        if (null != myMirrorXZInfo && !myMirrorXZInfo.King)
        {
            myMirrorXZInfo.King = true;
            bool bSwapMirrorX = myMirrorXZInfo.MirrorX;
            bool bSwapMirrorZ = myMirrorXZInfo.MirrorZ;
            bool bSwapMirrorXZ = myMirrorXZInfo.MirrorX_and_Z;
            // Iterates over a copy because the loop adds to myMirrorXZInfo.Pawns.
            foreach (SpreaderBarMirrorXZ pawn in new List<SpreaderBarMirrorXZ>(myMirrorXZInfo.Pawns))
            {
                pawn.King = false;
                // The pawn that mirrored this bar trades mirror flags with it, so the old King
                // takes the flags this bar held.
                if (pawn.GetMirrorTarget() == this.gameObject)
                {
                    myMirrorXZInfo.MirrorX = pawn.MirrorX;
                    myMirrorXZInfo.MirrorZ = pawn.MirrorZ;
                    myMirrorXZInfo.MirrorX_and_Z = pawn.MirrorX_and_Z;
                    pawn.MirrorX = bSwapMirrorX;
                    pawn.MirrorZ = bSwapMirrorZ;
                    pawn.MirrorX_and_Z = bSwapMirrorXZ;
                    Debug.Log("Swapping " + this.name + " with " + pawn.name);
                    pawn.name = "Old King";
                    this.name = "New King";
                }
                pawn.Pawns.Remove(pawn); // don't mirror pawn to itself
                myMirrorXZInfo.Pawns.Add(pawn); // keep pawn in Pawns list
                pawn.SetMirrorTarget(this.gameObject, false);
            }
        }
    }

    void UpdateLiftingLugs()
    {
        // Only direct children are scanned, and entries are appended without clearing the list.
        foreach (Transform child in transform)
        {
            LiftingLugDataDisplay liftingLugDataDisplay = child.gameObject.GetComponent<LiftingLugDataDisplay>();
            if (liftingLugDataDisplay != null)
            {
                liftingLugDataDisplays.Add(liftingLugDataDisplay);
            }
        }
        // The list is filled completely before any lug draws, because each DisplayDimensions
        // searches it for lugs on the same face.
        for (int i = 0; i < liftingLugDataDisplays.Count; i++)
        {
            liftingLugDataDisplays[i].DisplayDimensions();
        }
    }
}
