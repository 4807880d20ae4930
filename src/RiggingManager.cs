/*
 * Singleton that changes a sling's leg length and moves the rigging above it to match.
 * SetLegLength defers the work through FunctionDelayer with a zero delay. RiggingController then
 * sets the leg length for the sling's layer and returns a vertical offset. Every BaseLogic at or
 * above the sling's old upper point is raised by that offset. Loads, slings, the object the sling
 * hangs from and the members of that object's layer are skipped.
 */
using System;
using UnityEngine;

public class RiggingManager : IXTELIXSingleton<RiggingManager>
{
    public void SetLegLength(SlingLogic OriginalSlingLogic, float LegLength)
    {
        System.Action adjustFunc = () => {
            AdjustRiggingHeight(OriginalSlingLogic, LegLength);
        };

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(adjustFunc, 0f);
    }

    private void AdjustRiggingHeight(SlingLogic OriginalSlingLogic, float LegLength)
    {
        // Captured before the leg length changes, so the height comparison below uses the old
        // position.
        float originalSlingHeight = OriginalSlingLogic.UpperPoint().y;
        //get height difference and adjust the sling leglength in the riggingController
        float ratio = IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegLength(OriginalSlingLogic, LegLength);
        //Adjust relative height of rigging below our sling, excluding the hooks
        BaseLogic[] allLogics = GameObject.FindObjectsOfType<BaseLogic>();
        BaseLogic riggingBaseLogic = null;
        Rigging.RiggingLayer ownerRiggingLayer = null;
        // Without a parent logic, both stay null, and any object whose layer lookup also gives
        // null is skipped.
        if(OriginalSlingLogic.UpperPointSnapTarget().FindBaseLogicParent() != null)
        {
            riggingBaseLogic = OriginalSlingLogic.UpperPointSnapTarget().FindBaseLogicParent().GetComponent<BaseLogic>();
            ownerRiggingLayer = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(riggingBaseLogic);
        }
        
        for (int i = 0; i < allLogics.Length; i++)
        {
            if (allLogics[i] != riggingBaseLogic && 
                allLogics[i].LayerDescription != BaseLogic.LayerType.LOAD && 
                allLogics[i].LayerDescription != BaseLogic.LayerType.SLINGS &&
                ownerRiggingLayer != IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(allLogics[i]) &&
                allLogics[i].transform.position.y >= originalSlingHeight)
            {
                Vector3 curPos = allLogics[i].transform.position;
                // Example: a returned offset of 0.5 moves an object at y 3.0 to y 3.5.
                allLogics[i].transform.position = new Vector3(curPos.x, curPos.y + ratio, curPos.z);
            }
        }
    }
}
