/*
 * Adds an identifier, an integer version, and when and by which user the rule was last modified to
 * the shared rule fields.
 */
using System;
using AI.Domain.Issue;
using AI.Enterprise.Models.User;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Models.Configs
{
    public sealed class PmRuleModel : PmRuleBaseModel
    {
        #region Public properties

        public string Id { get; set; }

        public int Version { get; set; }

        public DateTime ModifiedDate { get; set; }

        public UserModel ModifiedBy { get; set; }

        #endregion
    }
}
