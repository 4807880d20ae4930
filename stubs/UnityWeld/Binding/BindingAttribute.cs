// Stand-in for UnityWeld.Binding.BindingAttribute (Unity Weld data binding): marks a view model and its bindable properties; no binder runs here.
using System;

namespace UnityWeld.Binding
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public class BindingAttribute : Attribute
    {
    }
}
