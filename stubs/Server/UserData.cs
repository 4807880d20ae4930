// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Collections.Generic;

namespace StandIn.Server
{
    /// <summary>
    /// What the server keeps for one user name.
    /// </summary>
    public class UserData
    {
        public string Name;
        public string Password;
        public string SessionID;
        public Dictionary<string, PlanData> RiggingPlans = new Dictionary<string, PlanData>(StringComparer.Ordinal);
        public Dictionary<string, string> Printouts = new Dictionary<string, string>(StringComparer.Ordinal);
        public Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
    }
}
