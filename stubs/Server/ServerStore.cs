// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn.Server
{
    /// <summary>
    /// Everything the server keeps, in memory. The server works under lock(this); a caller on
    /// another thread takes the same lock while the program runs.
    /// </summary>
    public class ServerStore
    {
        public Dictionary<string, UserData> Users = new Dictionary<string, UserData>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Lift plans and the state of plan addresses, by LiftPlanID ("" before a plan is open).</summary>
        public Dictionary<string, PlanData> Plans = new Dictionary<string, PlanData>(StringComparer.Ordinal);

        /// <summary>UnityAssetVersion bodies by AssetName.</summary>
        public Dictionary<string, string> AssetVersions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Object catalogues (JSON arrays) by the Username they were posted for; "" is for every user.</summary>
        public Dictionary<string, string> ObjectCatalogues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Rigging hardware catalogue (JSON array); null before any.</summary>
        public string RiggingHardware;

        public List<RecordedRequest> Requests = new List<RecordedRequest>();

        private int lastPlanID;
        private long useCounter;

        public UserData User(string name)
        {
            name = name ?? "";
            if (!Users.TryGetValue(name, out UserData user))
            {
                user = new UserData { Name = name };
                Users[name] = user;
            }
            return user;
        }

        /// <summary>The plan with this ID; an unknown ID gets an unnamed entry that holds its addresses' state.</summary>
        public PlanData Plan(string id)
        {
            id = id ?? "";
            if (!Plans.TryGetValue(id, out PlanData plan))
            {
                plan = new PlanData { ID = id };
                Plans[id] = plan;
            }
            return plan;
        }

        public PlanData FindPlan(string user, string name)
        {
            return Plans.Values.FirstOrDefault(p => p.Name != null && p.Name == name
                && string.Equals(p.Owner, user, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<PlanData> PlansOf(string user)
        {
            return Plans.Values.Where(p => p.Name != null && string.Equals(p.Owner, user, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A new lift plan with a new ID; null when the user has one of that name or the name is empty.</summary>
        public PlanData CreatePlan(string user, string name, string description = "", string customer = "")
        {
            if (string.IsNullOrEmpty(name) || FindPlan(user, name) != null)
                return null;
            string id;
            do
            {
                id = (++lastPlanID).ToString();
            }
            while (Plans.ContainsKey(id));
            var plan = new PlanData { ID = id, Owner = user, Name = name, Description = description ?? "", Customer = customer ?? "" };
            Plans[id] = plan;
            Touch(plan);
            return plan;
        }

        public void DeletePlan(PlanData plan)
        {
            Plans.Remove(plan.ID);
        }

        public void Touch(PlanData plan)
        {
            plan.LastUsed = ++useCounter;
        }
    }
}
