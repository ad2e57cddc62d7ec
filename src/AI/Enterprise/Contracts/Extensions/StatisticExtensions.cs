/*
 * Converts statistic database entities into response model rows by copying the overall, potential,
 * low, medium and high vulnerability counts and the threat level field by field. Each mapping
 * returns null for a null entity.
 */
namespace AI.Enterprise.Contracts.Extensions
{
    using Entities;
    using Model;
    using Model.IssueStatistic;

    public static class StatisticExtensions
    {
        public static StatisticVulnStateRow ToModel(this VulnerabilityStateEntity entity) =>
            entity == null ? null : new StatisticVulnStateRow
            {
                Total = entity.TotalVulnerabilityCount,
                Potential = entity.PotentialVulnerabilityCount,
                Low = entity.LowLevelVulnerabilityCount,
                Medium = entity.MediumLevelVulnerabilityCount,
                High = entity.HighLevelVulnerabilityCount,
                Level = entity.ThreatLevel
            };

        public static VulnerabilityTimeDistribResult ToModel(this VulnerabilityTimeDistribEntity entity) =>
            entity == null ? null : new VulnerabilityTimeDistribResult
            {
                ScanDate = entity.ScanDate.Date.ToUniversalTime(),
                Total = entity.TotalVulnerabilityCount,
                Potential = entity.PotentialVulnerabilityCount,
                Low = entity.LowLevelVulnerabilityCount,
                Medium = entity.MediumLevelVulnerabilityCount,
                High = entity.HighLevelVulnerabilityCount,
                Level = entity.ThreatLevel
            };
    }
}
