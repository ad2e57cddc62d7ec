/*
 * Describes a role by name, description, permissions written as enum names, creation time and an
 * IsSystem flag, for Newtonsoft.Json.
 */
using System;
using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Permission;

public sealed class RoleModel
{
    public string Name { get; set; }

    public string Description { get; set; }

    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public PermissionType[] Permissions { get; set; }

    public DateTime CreatedDateTime { get; set; }

    public bool IsSystem { get; set; }
}
