/*
 * Registers AutoMapper maps between scan domain objects and the models and messages built from
 * them. The constructor calls two helpers, and both add their maps to this same profile. The first
 * covers initiators, progress, environment, statistics, scan results, queue items and issue
 * updates. The second covers the scheduler's queue and agent views. Many maps call ReverseMap so
 * both directions exist, and members marked Ignore are not set by the mapper.
 */
using System.Linq;
using AI.Domain.Initiator;
using AI.Domain.Scan;
using AI.Domain.ScanScheduler;
using AI.Domain.Tags;
using AI.Enterprise.Models.Initiator;
using AI.Enterprise.Models.Progress;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Notifications.Messages.Issue;
using AutoMapper;
using Messages.Common;
using Messages.DataContracts;
using Messages.DataContracts.Issue;
using ScanEnvironmentModel = AI.Enterprise.Models.ScanResult.ScanEnvironmentModel;

namespace AI.Enterprise.Mappings.Projects
{
    public class ScanMappingProfile : Profile
    {
        public ScanMappingProfile()
        {
            MapScanResult();
            MapScanScheduler();
        }

        private void MapScanResult()
        {
            CreateMap<InitiatorModel, InitiatorInfo>().ReverseMap();
            CreateMap<InitiatorInfo, InitiatorInfoModel>().ReverseMap();
            CreateMap<InitiatorModel, InitiatorInfoModel>();
            CreateMap<Progress, ProgressModel>();

            CreateMap<ScanProgress, ScanProgressModel>().ReverseMap();
            // Handles a nullable progress separately. With no value, the converter returns the
            // destination it was given, which is null when no existing model is passed in.
            // Otherwise it copies Stage, SubStage and Value into a new model.
            CreateMap<ScanProgress?, ScanProgressModel>().ConvertUsing((source, dest, _) => source == null ? dest : new ScanProgressModel()
            {
                Stage = source.Value.Stage,
                SubStage = source.Value.SubStage,
                Value = source.Value.Value
            });

            CreateMap<ScanEnvironment, ScanEnvironmentModel>().ReverseMap();
            CreateMap<ComponentVersion, ComponentVersionModel>().ReverseMap();
            // Renames each count member, for example HighLevelVulnerabilityCount to High and
            // ScannedFileCount to FilesScanned. ReverseMap adds the map from the model back to the
            // statistic.
            CreateMap<ScanResultStatistic, ScanStatisticModel>()
              .ForMember(
                  dest => dest.High,
                  opt => opt.MapFrom(src => src.HighLevelVulnerabilityCount)
              )
              .ForMember(
                  dest => dest.Medium,
                  opt => opt.MapFrom(src => src.MediumLevelVulnerabilityCount)
              )
              .ForMember(
                  dest => dest.Low,
                  opt => opt.MapFrom(src => src.LowLevelVulnerabilityCount)
              )
              .ForMember(
                  dest => dest.Potential,
                  opt => opt.MapFrom(src => src.PotentialVulnerabilityCount)
              )
              .ForMember(
                  dest => dest.Total,
                  opt => opt.MapFrom(src => src.TotalVulnerabilityCount)
              )
              .ForMember(
                  dest => dest.FilesTotal,
                  opt => opt.MapFrom(src => src.TotalFileCount)
              )
              .ForMember(
                  dest => dest.FilesScanned,
                  opt => opt.MapFrom(src => src.ScannedFileCount)
              )
              .ForMember(
                  dest => dest.UrlsTotal,
                  opt => opt.MapFrom(src => src.TotalUrlCount)
              )
              .ForMember(
                  dest => dest.UrlsScanned,
                  opt => opt.MapFrom(src => src.ScannedUrlCount)
              )
              .ReverseMap();

            // HasDependencyGraph and StatisticDelta are left unset here. IsParentNode is true only
            // when PreviousScanResultId is null and the scan is not a Delta scan still at the
            // Initiated stage. For example, a null previous id with ScanType Delta and Stage
            // Initiated gives false, while the same result at any later stage gives true.
            CreateMap<ScanResult, ScanResultModel>()
              .ForMember(dest => dest.HasDependencyGraph, opt => opt.Ignore())
              .ForMember(dest => dest.StatisticDelta, opt => opt.Ignore())
              .ForMember(dest => dest.IsParentNode, opt => opt.MapFrom(source => source.PreviousScanResultId == null && !(source.ScanType == ScanType.Delta && source.Progress.Stage == ProjectScanStage.Initiated)))
              .ReverseMap();

            // The ForMember after ReverseMap configures the reverse direction. When a creation
            // model is mapped to a ScanResult, ProjectId is not written and must be assigned by
            // the caller.
            CreateMap<ScanResult, ScanResultCreationModel>()
              .ReverseMap()
              .ForMember(dest => dest.ProjectId, opt => opt.Ignore());

            // The model's Id becomes ScanResultId and ProjectId carries over. Every other listed
            // queue member keeps its default, so queue state such as status, agent and timestamps
            // must be set elsewhere.
            CreateMap<ScanResultModel, ScanQueueItem>()
              .ForMember(dest => dest.ScanResultId, opt => opt.MapFrom(source => source.Id))
              .ForMember(dest => dest.ProjectId, opt => opt.MapFrom(source => source.ProjectId))
              .ForMember(dest => dest.Id, opt => opt.Ignore())
              .ForMember(dest => dest.StatusType, opt => opt.Ignore())
              .ForMember(dest => dest.ScanType, opt => opt.Ignore())
              .ForMember(dest => dest.AgentId, opt => opt.Ignore())
              .ForMember(dest => dest.QueuingDateTime, opt => opt.Ignore())
              .ForMember(dest => dest.FinishedDateTime, opt => opt.Ignore())
              .ForMember(dest => dest.UserId, opt => opt.Ignore())
              .ForMember(dest => dest.AccessTokenId, opt => opt.Ignore())
              .ForMember(dest => dest.ProjectName, opt => opt.Ignore())
              .ForMember(dest => dest.AdditionalParameters, opt => opt.Ignore());

            CreateMap<IssueUpdateData, IssueUpdatedInfo>().ReverseMap();
            // The message's Id is not taken from the data.
            CreateMap<IssuesUpdatedData, IssuesUpdatedMessage>()
              .ForMember(dest => dest.Id, opt => opt.Ignore())
              .ReverseMap();
        }

        private void MapScanScheduler()
        {
            // Initiator and AgentName are not filled by this map.
            CreateMap<ScanQueueItem, ScanQueueModel>()
              .ForMember(x => x.Initiator, opt => opt.Ignore())
              .ForMember(x => x.AgentName, opt => opt.Ignore());

            // IncludeAllDerived lets these member settings also apply when mapping types derived
            // from ScanAgent. OperatingSystem takes the Value of the first tag whose Type is
            // Operating_system.
            CreateMap<ScanAgent, ScanAgentModel>()
              .IncludeAllDerived()
              .ForMember(dest => dest.OperatingSystem, opt => opt.MapFrom(x => x.Tags.FirstOrDefault(y => y.Type == TagType.Operating_system).Value))
              .ForMember(dest => dest.ProjectName, opt => opt.Ignore())
              .ForMember(dest => dest.Progress, opt => opt.Ignore());

            // ProjectName and Progress are ignored in the ScanAgent map, so this map reads them
            // from the source's own members.
            CreateMap<ScanAgentWithProject, ScanAgentModel>()
              .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(x => x.ProjectName))
              .ForMember(dest => dest.Progress, opt => opt.MapFrom(x => x.Progress));

            // Creates maps in both directions between agent info and its model.
            CreateMap<ScanAgentInfo, ScanAgentInfoModel>().ReverseMap();
        }
    }
}
