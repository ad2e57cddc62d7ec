using System;

namespace ServiceModel.Attributes
{
    /// <summary>
    /// Marks a member that the service model may leave null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ServiceModelNullableAttribute : Attribute
    {
    }
}
