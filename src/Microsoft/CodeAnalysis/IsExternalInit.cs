/*
 * Declares internal attribute types in the Microsoft.CodeAnalysis and
 * System.Runtime.CompilerServices namespaces for use within this assembly. The warnings about
 * hidden members and missing documentation are turned off around them. The nullable attributes
 * keep the byte or bytes they are given in NullableFlags or Flag.
 */
#pragma warning disable CS0108

namespace Microsoft.CodeAnalysis
{

    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
#pragma warning restore CS0108

namespace System.Runtime.CompilerServices
{
    #pragma warning disable CS1591
    
    #pragma warning disable CS0108 // Member hides inherited member; missing new keyword

    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Field
        | AttributeTargets.Event
        | AttributeTargets.Property
        | AttributeTargets.Parameter
        | AttributeTargets.ReturnValue
        | AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public NullableAttribute(byte b)
        {
            // The single byte is wrapped in a one-element array, so both constructors leave
            // NullableFlags holding an array.
            NullableFlags = new byte[] { b };
        }

        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }

    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Struct
        | AttributeTargets.Interface
        | AttributeTargets.Delegate
        | AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }
}

#pragma warning restore CS1591
