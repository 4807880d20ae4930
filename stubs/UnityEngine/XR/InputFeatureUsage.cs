// Stand-in for UnityEngine.XR.InputFeatureUsage<T> (Unity engine, XR): the name of one value an XR device reports.
namespace UnityEngine.XR
{
    public struct InputFeatureUsage<T>
    {
        public InputFeatureUsage(string usageName)
        {
            name = usageName;
        }

        public string name { get; }
    }
}
