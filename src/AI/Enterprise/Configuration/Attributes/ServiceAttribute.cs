/*
 * Marker attribute for enum fields; ServiceType tags its service members with it.
 */
using System;

namespace AI.Enterprise.Configuration.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ServiceAttribute : Attribute
    {
    }
}
