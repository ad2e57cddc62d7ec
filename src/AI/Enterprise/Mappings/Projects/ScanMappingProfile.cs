/*
 * Registers the AutoMapper maps that carry scan data between message contracts, domain objects and
 * the API models for results, progress, statistics, initiators, issue updates, the scan queue and
 * scan agents. Many maps add ReverseMap, so the same rules serve both directions. Members listed
 * with Ignore keep their default value after mapping, and anything that needs them must set them
 * separately. Some maps compute values instead of copying them, as with IsParentNode and the
 * agent's OperatingSystem.
 */
using System.Linq;
using AI.Domain.Initiator;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Domain.Scan.ScanIssue;
using AI.Domain.ScanScheduler;
using AI.Domain.Tags;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.Progress;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Notifications.Messages.Issue;
using AutoMapper;
using Messages.DataContracts.Enums;
using ScanStage = AI.Domain.Scan.Enums.Stage;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// Mapping Profile of all mappings used for managing projects
    /// </summary>
    public class ScanMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanMappingProfile" /> class.
        /// </summary>
        public ScanMappingProfile()
        {
            // Call order does not matter, because AutoMapper links maps to each other when the
            // configuration is built, not when CreateMap runs.
            MapScanResult();
            MapScanScheduler();
        }

        /// <summary>
        /// Covers initiators, progress, environment, statistics, scan results, queue items and
        /// issue notifications. The initiator types get three maps between them, and only the
        /// InitiatorModel-to-InitiatorInfoModel map is one-way.
        /// </summary>
        private void MapScanResult()
        {
            // Initiator
            CreateMap<InitiatorModel, InitiatorInfo>()
                .ReverseMap();
            // Initiator
            CreateMap<InitiatorInfo, InitiatorInfoModel>()
                .ReverseMap();
            // Initiator
            CreateMap<InitiatorModel, InitiatorInfoModel>();

            // Progress
            CreateMap<Messages.Common.Progress, ProgressModel>();

            // Maps the domain progress value and the contract progress model by matching member
            // names, in both directions.
            CreateMap<AI.Domain.Scan.ScanProgress, ScanProgressModel>()
            .ReverseMap();

            // The nullable form needs its own converter, because a value-type map cannot yield a
            // null destination by itself.
            CreateMap<ScanProgress?, ScanProgressModel>()
                .ConvertUsing((source, dest, _) =>
                {
                    // For an empty value the result is whatever destination the caller passed in.
                    // When mapping into a fresh object that destination is null, so the model is
                    // absent rather than an all-default progress.
                    if (!source.HasValue)
                    {
                        return dest;
                    }

                    // Copies the three fields by hand, since ConvertUsing replaces the member
                    // mapping of the non-nullable map above.
                    return new ScanProgressModel
                    {
                        Stage = source.Value.Stage,
                        SubStage = source.Value.SubStage,
                        Value = source.Value.Value
                    };
                });

            // Scan Environment
            CreateMap<Messages.DataContracts.ScanEnvironment, ScanEnvironmentModel>().ReverseMap();

            // Maps the component versions that appear inside the scan environment.
            CreateMap<Messages.DataContracts.ComponentVersion, ComponentVersionModel>().ReverseMap();

            // Scan Statistic
            CreateMap<Messages.DataContracts.ScanResultStatistic, ScanStatisticModel>()
                .ForMember(dest => dest.High, opt => opt.MapFrom(src => src.HighLevelVulnerabilityCount))
                .ForMember(dest => dest.Medium, opt => opt.MapFrom(src => src.MediumLevelVulnerabilityCount))
                .ForMember(dest => dest.Low, opt => opt.MapFrom(src => src.LowLevelVulnerabilityCount))
                .ForMember(dest => dest.Potential, opt => opt.MapFrom(src => src.PotentialVulnerabilityCount))
                .ForMember(dest => dest.Total, opt => opt.MapFrom(src => src.TotalVulnerabilityCount))
                .ForMember(dest => dest.FilesTotal, opt => opt.MapFrom(src => src.TotalFileCount))
                .ForMember(dest => dest.FilesScanned, opt => opt.MapFrom(src => src.ScannedFileCount))
                .ForMember(dest => dest.UrlsTotal, opt => opt.MapFrom(src => src.TotalUrlCount))
                .ForMember(dest => dest.UrlsScanned, opt => opt.MapFrom(src => src.ScannedUrlCount))
                .ReverseMap();

            // Scan Result
            CreateMap<Messages.DataContracts.ScanResult, ScanResultModel>()
                .ForMember(dest => dest.HasDependencyGraph, opt => opt.Ignore())
                .ForMember(dest => dest.StatisticDelta, opt => opt.Ignore())
                .ForMember(dest => dest.IsParentNode, opt => opt.MapFrom(source => source.PreviousScanResultId == null && (source.ScanType != ScanType.PolicyManagerRuleValidation || source.Progress.Stage != ScanStage.PolicyManagerRuleValidation)))
                .ReverseMap();

            // This is a plain map by name in both directions, without the ignored members and the
            // IsParentNode rule of the ScanResultModel map. That rule counts a result as a parent
            // only if it has no previous result and is not both of type and stage
            // PolicyManagerRuleValidation. For example, a first scan with that type and stage
            // gives false, while the same scan at any other stage gives true.
            CreateMap<Messages.DataContracts.ScanResult, ScanResultCreationModel>().ReverseMap();

            // Scan Result Statistic Light
            CreateMap<ScanStatisticLight, ScanStatisticLightModel>()
                .ForMember(x => x.Initiator, opt => opt.MapFrom(src => src.Initiator));

            // ScanResultModel to ScanQueueItem mapping
            CreateMap<ScanResultModel, ScanQueueItem>()
                .ForMember(dest => dest.ScanResultId, opt => opt.MapFrom(source => source.Id))
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.StatusType, opt => opt.Ignore())
                .ForMember(dest => dest.ScanType, opt => opt.Ignore())
                .ForMember(dest => dest.AgentId, opt => opt.Ignore())
                .ForMember(dest => dest.QueuingDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.FinishedDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.UserId, opt => opt.Ignore())
                .ForMember(dest => dest.AccessTokenId, opt => opt.Ignore())
                .ForMember(dest => dest.AdditionalParameters, opt => opt.Ignore());

            // Scan Issue Update
            CreateMap<Messages.DataContracts.Issue.IssueUpdateData, IssueUpdatedInfo>()
                .ReverseMap();

            // Scan Issues Update (Notification)
            CreateMap<Messages.DataContracts.Issue.IssuesUpdatedData, IssuesUpdatedMessage>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ReverseMap();
        }

        /// <summary>
        /// A queue model comes out of this with no initiator, agent name, project or branch,
        /// because those members are ignored here and must be filled in elsewhere.
        /// </summary>
        private void MapScanScheduler()
        {
            // ScanQueueItem to ScanQueueModel mapping
            CreateMap<ScanQueueItem, ScanQueueModel>()
                .ForMember(dest => dest.Initiator, opt => opt.Ignore())
                .ForMember(dest => dest.AgentName, opt => opt.Ignore())
                .ForMember(dest => dest.ProjectId, opt => opt.Ignore())
                .ForMember(dest => dest.ProjectName, opt => opt.Ignore())
                .ForMember(dest => dest.BranchName, opt => opt.Ignore());

            // IncludeAllDerived lets maps for derived source types inherit this configuration,
            // including the OperatingSystem rule below. If several Operating_system tags exist, the
            // first in Tags order supplies the value.
            CreateMap<AI.Domain.ScanScheduler.ScanAgent, ScanAgentModel>()
                .IncludeAllDerived()
                .ForMember(dest => dest.OperatingSystem, opt => opt.MapFrom(x =>
                    x.Tags.FirstOrDefault(y => y.Type == TagType.Operating_system)!.Value)
                )
                .ForMember(dest => dest.ProjectName, opt => opt.Ignore())
                .ForMember(dest => dest.BranchName, opt => opt.Ignore())
                .ForMember(dest => dest.Progress, opt => opt.Ignore());

            // Project, branch and progress are copied here, although the ScanAgent map ignores
            // them. A derived map's own member rules take precedence over those it inherits
            // through IncludeAllDerived.
            CreateMap<ScanAgentWithScanSource, ScanAgentModel>()
                .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(x => x.ProjectName))
                .ForMember(dest => dest.BranchName, opt => opt.MapFrom(x => x.BranchName))
                .ForMember(dest => dest.Progress, opt => opt.MapFrom(x => x.Progress));

            // Agent info uses a plain two-way map by member name, with no custom rules.
            CreateMap<ScanAgentInfo, ScanAgentInfoModel>().ReverseMap();
        }
    }
}
