/*
 * Holds the role read model: name, description, permissions, creation time and a system flag, with
 * each permission written to JSON as its enum name.
 */
using AI.Domain.Permission;
using System;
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
