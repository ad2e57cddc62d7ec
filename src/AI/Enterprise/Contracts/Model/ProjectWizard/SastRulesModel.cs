/*
 * Adds rule text for each programming language group to the base switch; the dictionary stays null
 * until it is assigned.
 */
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class SastRulesModel : SastRulesBaseModel
    {
        [JsonProperty("rules")]
        public Dictionary<ProgrammingLanguageGroup, string> Rules { get; set; } = null!;
    }
}
