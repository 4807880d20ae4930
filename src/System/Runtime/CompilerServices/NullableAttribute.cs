namespace System.Runtime.CompilerServices {
    /// <summary>Indicates that a type has nullable annotations.</summary>
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Event
        | AttributeTargets.Field
        | AttributeTargets.GenericParameter
        | AttributeTargets.Parameter
        | AttributeTargets.Property
        | AttributeTargets.ReturnValue,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute {
        public readonly byte[] NullableFlags;
        /// <summary>Initializes a new instance of the <see cref="NullableAttribute"/> class that targets a
        /// generic class, delegate, method, event, property or field to a single <see cref="NullableAttribute"/> annotation.</summary>
        /// <param name="a">An <see cref="byte"/> that specifies how the nullable reference type metadata appears in C#.</param>
        public NullableAttribute(byte a) {
            // A single byte is wrapped in a one-element array so both constructors fill
            // NullableFlags in the same form.
            NullableFlags = new byte[] {a};
        }

        /// <summary>Initializes a new instance of the <see cref="NullableAttribute"/> class that targets a constructor, delegate, method, event, property, field, or class
        /// to an array of <see cref="NullableAttribute"/> annotations.</summary>
        /// <param name="a">An array of <see cref="byte"/> that specifies how the nullable reference type metadata appears in C#.</param>
        public NullableAttribute(byte[] a) => NullableFlags = a;
    }
}
