/*
 * Sealed rule model that adds no members to the shared fields, with an empty constructor.
 */
using System.ComponentModel.DataAnnotations;
using AI.Domain.Issue;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Models.Configs
{
    public sealed class PmRuleCreateUpdateModel : PmRuleBaseModel
    {
        public PmRuleCreateUpdateModel()
        {
        }
    }
}
