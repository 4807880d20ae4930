// Stand-in for Battlehub.RTEditor.PropertyEditor (runtime-editor asset): an inspector row bound to one property or field of a target object.
using System.Reflection;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public abstract class PropertyEditor : MonoBehaviour
    {
        public TextMeshProUGUI Label;

        protected object Target { get; private set; }
        protected MemberInfo MemberInfo { get; private set; }

        // enableUndo is taken as the callers pass it; the stand-in records no property undo.
        public virtual void Init(object target, MemberInfo memberInfo, string label = null, bool enableUndo = false)
        {
            Target = target;
            MemberInfo = memberInfo;
            if (label != null && Label != null)
            {
                Label.text = label;
            }
        }
    }
}
