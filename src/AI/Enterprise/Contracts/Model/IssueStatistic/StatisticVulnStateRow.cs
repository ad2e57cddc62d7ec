/*
 * One snapshot of issue counts: a total plus counts for the Potential, Low, Medium and High
 * levels, with a threat level written to JSON by name.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.IssueStatistic
{
    public class StatisticVulnStateRow
    {
        public int Total { get; set; }

        public int Potential { get; set; }

        public int Low { get; set; }

        public int Medium { get; set; }

        public int High { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ThreatLevel Level { get; set; }
    }
}
