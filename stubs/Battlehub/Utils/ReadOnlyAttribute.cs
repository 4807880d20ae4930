// Stand-in for Battlehub.Utils.ReadOnlyAttribute (runtime-editor asset): shows a field in the inspector without letting it be edited; headless there is no inspector.
using System;
using UnityEngine;

namespace Battlehub.Utils
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
