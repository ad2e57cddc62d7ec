/*
 * Rule input for create and update that refers to a vulnerability type by an optional id.
 */
using System;



namespace AI.Enterprise.Models.Configs.PmRules
{
    public sealed class PmRuleCreateUpdateModel : PmRuleBaseModel
    {
        public Guid? VulnerabilityTypeId { get; set; }
    }
}
