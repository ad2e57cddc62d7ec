/*
 * Carries a role's name, description and permissions, the permissions written as enum names,
 * without the creation time or IsSystem flag.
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
