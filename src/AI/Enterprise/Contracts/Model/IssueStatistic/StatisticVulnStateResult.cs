/*
 * Compares the latest and previous vulnerability-state rows, either of which may be null, with the
 * threat level written to JSON as its enum name.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.IssueStatistic
{
    public class StatisticVulnStateResult
    {
        public StatisticVulnStateRow? LastState { get; set; }
        public StatisticVulnStateRow? PrevState { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ThreatLevel Level { get; set; }
    }
}
