/*
 * Stored PM rule as returned to callers. It has the shared rule fields plus a string id, a
 * version, modification date and user, and the full vulnerability type object.
 */
using AI.Enterprise.Models.PmRuleVulnTypes;
using AI.Enterprise.Models.User;
using System;



namespace AI.Enterprise.Models.Configs.PmRules
{
    public sealed class PmRuleModel : PmRuleBaseModel
    {
        public string Id { get; set; }
        public int Version { get; set; }

        public DateTime ModifiedDate { get; set; }
        public UserModel ModifiedBy { get; set; }

        public PmRuleVulnTypeModel VulnerabilityType { get; set; }
    }
}
