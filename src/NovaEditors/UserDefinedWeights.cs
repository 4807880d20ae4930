using Nova;
using System;
using UnityEngine;
using Sirenix.Utilities;

namespace NovaEditors
{
    /// <summary>
    /// Visual references for one user-entered weight row: description, weight, level and
    /// centre-of-gravity fields.
    /// </summary>
    public class UserDefinedWeights : ItemVisuals
    {
        public StringEditor description;
        public NumberEditor weight;
        public DropDownEditor level;
        public NumberEditor cogX;
        public NumberEditor cogY;
        public NumberEditor cogZ;
        public Action OnUpdate;

        /// <summary>
        /// Must be paired with RemoveAllListeners; calling it twice subscribes each handler twice.
        /// </summary>
        public void AddListeners()
        {
            description.ValueChanged += SendServerUpdate;
            weight.ValueChanged += SendServerUpdate;
            level.ValueChanged += SendServerUpdate;
            cogX.ValueChanged += SendServerUpdate;
            cogY.ValueChanged += SendServerUpdate;
            cogZ.ValueChanged += SendServerUpdate;
        }

        public void RemoveAllListeners()
        {
            description.ValueChanged -= SendServerUpdate;
            weight.ValueChanged -= SendServerUpdate;
            level.ValueChanged -= SendServerUpdate;
            cogX.ValueChanged -= SendServerUpdate;
            cogY.ValueChanged -= SendServerUpdate;
            cogZ.ValueChanged -= SendServerUpdate;
        }

        /// <summary>
        /// Notifies only when the row is either fully empty or complete; a row with just a
        /// description or just a positive weight is ignored. For example, a description with weight
        /// 0 does not trigger, but the same description with weight 5 does.
        /// </summary>
        private void SendServerUpdate()
        {
            var desc = description.GetValue();
            var currentWeight = weight.GetValue();

            if (desc.IsNullOrWhitespace() && currentWeight <= 0)
            {
                OnUpdate?.Invoke();
                return;
            }
            
            if (!desc.IsNullOrWhitespace() && currentWeight > 0)
            {
                OnUpdate?.Invoke();
            }
        }
    }
}
