/*
 * Marker attribute for enum fields; ServiceType tags dbTool and vaultMigrator with it.
 */
using System;

namespace AI.Enterprise.Configuration.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ToolAttribute : Attribute
    {
    }
}
