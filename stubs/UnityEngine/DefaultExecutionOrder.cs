// Stand-in for UnityEngine.DefaultExecutionOrder (Unity engine core): the host calls Start/Update/LateUpdate of scripts in this order.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { this.order = order; }

        public int order { get; private set; }
    }
}
