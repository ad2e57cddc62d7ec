/*
 * Registers AutoMapper maps that turn vulnerability-state and time-distribution entities into
 * issue-statistic result rows, and convert issue statistics to their model and back. The two
 * entity maps use the same member renames, because the entity counts carry a VulnerabilityCount
 * suffix and a ThreatLevel name that the result types do not use. The map from the model back to
 * the domain type builds the object through its constructor. AutoMapper applies these maps once
 * the profile is added to its configuration.
 */
namespace AI.Enterprise.Mappings.Projects {
    using System;
    using Messages.DataContracts.Enums;
    using Messages.DataContracts.Issue;
    using System.Linq.Expressions;
    using AI.Domain.Issue;
    using AI.Domain.Scan.Enums;
    using AI.Domain.Statistic;
    using AI.Domain.UpdateIssue;
    using AI.Enterprise.Models.IssueStatistic.Results;
    using global::AutoMapper;
    using VulnerabilityState = AI.Enterprise.Contracts.Entities.VulnerabilityStateEntity;
    using VulnerabilityTimeDistrib = AI.Enterprise.Contracts.Entities.VulnerabilityTimeDistribEntity;
    using StatisticVulnStateRow = AI.Enterprise.Contracts.Model.IssueStatistic.StatisticVulnStateRow;
    using VulnerabilityTimeDistribResultModel = AI.Enterprise.Contracts.Model.IssueStatistic.VulnerabilityTimeDistribResult;
    
    
    public class StatisticMappingProfile : Profile {
        
        public StatisticMappingProfile() {
            // Each count is renamed explicitly, so HighLevelVulnerabilityCount fills High and
            // ThreatLevel fills Level; members not listed here are matched by name.
            this.CreateMap<VulnerabilityState, StatisticVulnStateRow>().ForMember(x => x.High, (opt) => {
                        opt.MapFrom(x => x.HighLevelVulnerabilityCount);
                    }).ForMember(x => x.Total, (opt) => {
                        opt.MapFrom(x => x.TotalVulnerabilityCount);
                    }).ForMember(x => x.Potential, (opt) => {
                        opt.MapFrom(x => x.PotentialVulnerabilityCount);
                    }).ForMember(x => x.Low, (opt) => {
                        opt.MapFrom(x => x.LowLevelVulnerabilityCount);
                    }).ForMember(x => x.Medium, (opt) => {
                        opt.MapFrom(x => x.MediumLevelVulnerabilityCount);
                    }).ForMember(x => x.Level, (opt) => {
                        opt.MapFrom(x => x.ThreatLevel);
                    });
            // Uses the same renames as the state-row map, so keep the two member lists in step
            // when entity or result names change.
            this.CreateMap<VulnerabilityTimeDistrib, VulnerabilityTimeDistribResultModel>().ForMember(x => x.High, (opt) => {
                        opt.MapFrom(x => x.HighLevelVulnerabilityCount);
                    }).ForMember(x => x.Total, (opt) => {
                        opt.MapFrom(x => x.TotalVulnerabilityCount);
                    }).ForMember(x => x.Potential, (opt) => {
                        opt.MapFrom(x => x.PotentialVulnerabilityCount);
                    }).ForMember(x => x.Low, (opt) => {
                        opt.MapFrom(x => x.LowLevelVulnerabilityCount);
                    }).ForMember(x => x.Medium, (opt) => {
                        opt.MapFrom(x => x.MediumLevelVulnerabilityCount);
                    }).ForMember(x => x.Level, (opt) => {
                        opt.MapFrom(x => x.ThreatLevel);
                    });
            // Domain to model needs no renames and relies only on matching member names.
            this.CreateMap<IssueStatistic, IssueStatisticModel>();
            // Builds the domain type by passing Id, ScanResultId, Class, Type and Level to its
            // constructor, then sets Count, IsSuppressed and State in the object initializer.
            this.CreateMap<IssueStatisticModel, IssueStatistic>().ConstructUsing(model => new IssueStatistic(model.Id, model.ScanResultId, model.Class, model.Type, model.Level) {
                        Count = model.Count,
                        IsSuppressed = model.IsSuppressed,
                        State = model.State,
                    });
        }
    }
}
