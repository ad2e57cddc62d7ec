using System;

namespace Utilities.Serialization.Json.Attributes
{
    /// <summary>
    /// Marks a secret (a password, a token) that must not be written to trace logs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class JsonTraceIgnoreAttribute : Attribute
    {
    }
}
