using System.Collections.Generic;
using Battlehub.RTEditor;
using UnityEngine;
using HardwareLayer = Battlehub.RTEditor.RiggingHardwareDTOPanelManager.HardwareLayer;

namespace Rigging
{
    /// <summary>
    /// One level of a hook's rigging (the hook, a row of slings, spreader bars, snatch blocks or the
    /// load), with the hardware chosen for the slots above (1 nearest), in the middle of and below
    /// the level. Serializable, as the rigging pieces and hooks keep their layers in serialized
    /// fields.
    /// </summary>
    [System.Serializable]
    public class RiggingLayer
    {
        /// <summary>
        /// Stays -1 until set. AddObjectToLayer copies this value onto each object when it is
        /// added, so an object added before the ID is set carries -1, and a later change here does
        /// not reach objects already added.
        /// </summary>
        public int LayerID = -1;
        public BaseLogic.LayerType LayerDescription;
        public List<BaseLogic> LayerObjects = new List<BaseLogic>();

        public RiggingHardwareDTOModel aboveObject3;
        public RiggingHardwareDTOModel aboveObject2;
        public RiggingHardwareDTOModel aboveObject1;
        public RiggingHardwareDTOModel middleObj;
        public RiggingHardwareDTOModel belowObject1;
        public RiggingHardwareDTOModel belowObject2;
        public RiggingHardwareDTOModel belowObject3;

        public RiggingLayer(BaseLogic.LayerType layerType)
        {
            LayerDescription = layerType;
        }

        public void AddObjectToLayer(BaseLogic layerObject)
        {
            // Null objects and objects already in the layer are ignored, and their LayerID and
            // MyRiggingLayer are left as they were.
            if (layerObject == null || LayerObjects.Contains(layerObject))
            {
                return;
            }

            LayerObjects.Add(layerObject);
            layerObject.LayerID = LayerID;
            layerObject.MyRiggingLayer = this;
        }

        public void RemoveObjectFromLayer(BaseLogic layerObject)
        {
            // Only the list entry is removed. The object keeps the LayerID and MyRiggingLayer it
            // was given when it was added.
            LayerObjects.Remove(layerObject);
        }

        public int GetLayerObjectIndex(BaseLogic layerObject)
        {
            // Gives -1 when the object is not in the layer.
            return LayerObjects.IndexOf(layerObject);
        }

        public List<GameObject> GetLayerGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (BaseLogic bl in LayerObjects)
            {
                // Null entries are skipped, including destroyed components, which Unity's
                // comparison treats as null.
                if (bl != null)
                {
                    list.Add(bl.gameObject);
                }
            }
            return list;
        }

        /// <summary>
        /// The name the layer lists show before the layer's number, e.g. "Slings " for "Slings 2".
        /// </summary>
        public string GetLayerName()
        {
            switch (LayerDescription)
            {
                case BaseLogic.LayerType.HOIST_LINE:
                    return "Hoist Line ";
                case BaseLogic.LayerType.SLINGS:
                    return "Slings ";
                case BaseLogic.LayerType.SPREADER_BAR:
                    return "Spreader Bar ";
                case BaseLogic.LayerType.SNATCH_BLOCK:
                    return "Snatch Block ";
                case BaseLogic.LayerType.LOAD:
                    return "Load ";
                default:
                    return "Layer ";
            }
        }

        /// <summary>
        /// The first sling of the layer, or null.
        /// </summary>
        public SlingLogic GetSling()
        {
            foreach (BaseLogic bl in LayerObjects)
            {
                if (bl is SlingLogic)
                {
                    return (SlingLogic)bl;
                }
            }
            return null;
        }

        /// <summary>
        /// The sling whose lower end is lowest, then furthest along +x, then along -z.
        /// </summary>
        public SlingLogic GetBottomRightSling()
        {
            SlingLogic best = null;
            foreach (BaseLogic bl in LayerObjects)
            {
                SlingLogic sl = bl as SlingLogic;
                if (sl == null)
                {
                    continue;
                }

                // The first sling found becomes the best without any comparison.
                if (best == null)
                {
                    best = sl;
                    continue;
                }
                Vector3 p = sl.LowerPoint();
                Vector3 b = best.LowerPoint();
                // Mathf.Approximately decides ties, so heights or x values that differ only by
                // float rounding count as equal and the next axis decides.
                if (p.y < b.y || (Mathf.Approximately(p.y, b.y) && (p.x > b.x || (Mathf.Approximately(p.x, b.x) && p.z < b.z))))
                {
                    best = sl;
                }
            }
            return best;
        }

        public RiggingHardwareDTOModel GetHardwareAtLayer(HardwareLayer layer)
        {
            switch (layer)
            {
                case HardwareLayer.ABOVE_LAYER_3: return aboveObject3;
                case HardwareLayer.ABOVE_LAYER_2: return aboveObject2;
                case HardwareLayer.ABOVE_LAYER_1: return aboveObject1;
                case HardwareLayer.MIDDLE_LAYER: return middleObj;
                case HardwareLayer.BELOW_LAYER_1: return belowObject1;
                case HardwareLayer.BELOW_LAYER_2: return belowObject2;
                // Any value not matched above maps to belowObject3.
                default: return belowObject3;
            }
        }

        public void SetHardwareAtLayer(HardwareLayer layer, RiggingHardwareDTOModel model)
        {
            switch (layer)
            {
                case HardwareLayer.ABOVE_LAYER_3: aboveObject3 = model; break;
                case HardwareLayer.ABOVE_LAYER_2: aboveObject2 = model; break;
                case HardwareLayer.ABOVE_LAYER_1: aboveObject1 = model; break;
                case HardwareLayer.MIDDLE_LAYER: middleObj = model; break;
                case HardwareLayer.BELOW_LAYER_1: belowObject1 = model; break;
                case HardwareLayer.BELOW_LAYER_2: belowObject2 = model; break;
                // Any value not matched above writes belowObject3, as in GetHardwareAtLayer.
                default: belowObject3 = model; break;
            }
        }

        /// <summary>
        /// The hardware set on the layer, top down, empty slots left out.
        /// </summary>
        public List<RiggingHardwareDTOModel> GetHardwareList()
        {
            List<RiggingHardwareDTOModel> list = new List<RiggingHardwareDTOModel>();
            // This array fixes the top-down order, from aboveObject3 through middleObj to
            // belowObject3.
            foreach (RiggingHardwareDTOModel m in new[] { aboveObject3, aboveObject2, aboveObject1, middleObj, belowObject1, belowObject2, belowObject3 })
            {
                if (m != null)
                {
                    list.Add(m);
                }
            }
            return list;
        }
    }
}
