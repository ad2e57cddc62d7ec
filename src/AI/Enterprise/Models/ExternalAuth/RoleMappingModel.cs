/*
 * Maps values of a named field to a member role, using lowercase JSON names.
 */
using AI.Enterprise.Models.Permission;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.ExternalAuth
{
    public sealed class RoleMappingModel
    {
        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("values")]
        public string[] Values { get; set; }

        [JsonProperty("role")]
        public MemberRoleModel Role { get; set; }
    }
}
