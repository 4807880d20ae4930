// Stand-in for Filo.Cable (Filo cable simulation asset): the cable's list of links as plain values; no rope is simulated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Filo
{
    public class Cable : MonoBehaviour
    {
        [Serializable]
        public struct Link
        {
            public enum LinkType
            {
                Attachment
            }

            public LinkType type;
            public CableBody body;
            // Cable length paid out (positive) or reeled in (negative) per second at this link.
            public float cableSpawnSpeed;
        }

        public List<Link> links = new List<Link>();
    }
}
