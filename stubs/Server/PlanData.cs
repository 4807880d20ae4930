// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Collections.Generic;

namespace StandIn.Server
{
    /// <summary>
    /// One plan as the server keeps it: a lift plan (it has an ID) or a rigging plan (no ID).
    /// </summary>
    public class PlanData
    {
        public string ID;
        public string Owner;
        public string Name;
        public string Description = "";
        public string Customer = "";
        public bool IsPublic;
        public bool Open;
        public long LastUsed;

        /// <summary>Script lines ("Name: {json}") that OpenLiftPlan sends back; only a caller of this class fills them.</summary>
        public List<string> Script = new List<string>();

        /// <summary>
        /// Script lines a Video POST answers with: the frames between two snapshots, an END_OF_FRAME line after each. The
        /// real server works them out from the crane states it keeps; only a caller of this class fills them.
        /// </summary>
        public List<string> VideoFrames = new List<string>();

        /// <summary>The plan text last POSTed to the liftplan or rigging-plan address; null before any.</summary>
        public string Text;

        /// <summary>Last body POSTed to each plan address (key: the address's last path segment).</summary>
        public Dictionary<string, string> Panels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Every UpdateLiftPlan body for this plan, in the order received.</summary>
        public List<string> UpdateCalls = new List<string>();

        /// <summary>Vert texture files by VertID.</summary>
        public Dictionary<string, string> VertTextures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
