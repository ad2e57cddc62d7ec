using System;

namespace Messages.DataContracts.SwaggerDocumentationAttributes
{
    /// <summary>
    /// Marks an enum value that the API documentation does not list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IgnoreEnumValueAttribute : Attribute
    {
    }
}
