/*
 * Grants one role a set of permissions within one project; the permissions serialize to JSON as
 * enum names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AI.Domain.Permission;

#pragma warning disable CS1591
namespace AI.Enterprise.Security.Entities
{
    public class ProjectPermissionsModel
    {
        public long Id { get; set; }
        public System.Guid ProjectId { get; set; }
        public long RoleId { get; set; }
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermissionType[] Permissions { get; set; }
    }
}
