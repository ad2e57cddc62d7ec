/*
 * Marker attribute that can be placed only on method parameters.
 */
using System;

namespace AI.Enterprise.Configuration.Extensions.Documentation.Attributes
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class SwaggerIgnoreParameterAttribute : Attribute
    {
    }
}
