/*
 * Component marking a rigging piece, with its type, its two-way above and below links, and the raw
 * hit points gathered by RiggingBuilderHelper.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    [DisallowMultipleComponent]
    public class RiggingObject : MonoBehaviour
    {
        public RiggingType riggingType;
        public float order;

        #region Connections
        public List<RiggingObject> riggingAbove = new List<RiggingObject>();
        public List<RiggingObject> riggingBelow = new List<RiggingObject>();

        public List<Vector3> connectionPoints = new List<Vector3>();
        #endregion
    }
}
