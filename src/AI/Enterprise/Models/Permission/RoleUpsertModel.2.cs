/*
 * Holds role create-or-update input: name, description and permissions, with no creation time or
 * system flag; JSON writes each permission as its name.
 */
using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Permission;

public sealed class RoleUpsertModel
{
    public string Name { get; set; }
    public string Description { get; set; }
    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public PermissionType[] Permissions { get; set; }
}
