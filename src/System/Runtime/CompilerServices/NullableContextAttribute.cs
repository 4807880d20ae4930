namespace System.Runtime.CompilerServices
{
    /// <summary>Specifies the default nullable context used for all unannotated constructs in a class, struct, interface, delegate or method.</summary>
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Delegate
        | AttributeTargets.Interface
        | AttributeTargets.Method
        | AttributeTargets.Struct,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;
        /// <summary>Initializes a new instance of the <see cref="NullableContextAttribute"/> class for use on a class which
        /// is not defined in the same module as an annotated reference type being used.</summary>
        /// <param name="a">An <see cref="byte"/> that describes the nullable context.</param>
        public NullableContextAttribute(byte a) => Flag = a;
    }
}
