/*
 * Registers AutoMapper maps between message data contracts and the enterprise models for scan
 * progress, environment, component versions, statistics, scan results, scan queue items and issue
 * updates. The constructor adds every map through one method, so a mapper built from this profile
 * gets all of them together. Most maps also run in reverse through ReverseMap. Some members are
 * renamed, left unset, or computed, such as the parent-node flag on scan results.
 */
using AutoMapper;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.UpdateIssue;
using AI.Enterprise.Notifications.Messages.Issue;
using DataContracts = global::Messages.DataContracts;
using EntryPoints = global::Messages.EntryPoints;
using Common = global::Messages.Common;
using AI.Enterprise.Models.Progress;
using AI.Domain.Scan;
using AI.Enterprise.Models.ScanScheduler;

namespace AI.Enterprise.Mappings
{
    public class ScanResultMappingProfile : Profile
    {
        public ScanResultMappingProfile()
        {
            MapScanResult();
        }

        private void MapScanResult()
        {
            this.CreateMap<Common.Progress, ProgressModel>().ReverseMap();

            this.CreateMap<ScanProgress, ScanProgressModel>().ReverseMap();
            // For a nullable ScanProgress, a null source returns the destination passed in,
            // unchanged. Otherwise Stage, SubStage and Value are copied from the wrapped struct
            // into a new model.
            this.CreateMap<ScanProgress?, ScanProgressModel>().ConvertUsing((source, dest, context) =>
            {
                if (source == null)
                    return dest;

                return new ScanProgressModel
                {
                    Stage = source.Value.Stage,
                    SubStage = source.Value.SubStage,
                    Value =  source.Value.Value,
                };
            });

            this.CreateMap<DataContracts.ScanEnvironment, ScanEnvironmentModel>().ReverseMap();
            this.CreateMap<DataContracts.ComponentVersion, ComponentVersionModel>().ReverseMap();

            // Renames the count fields to short model names. ReverseMap applies the same pairs
            // backwards, so a model's High goes back to HighLevelVulnerabilityCount.
            this.CreateMap<DataContracts.ScanResultStatistic, ScanStatisticModel>()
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

            // StatisticDelta is not filled by this map. IsParentNode is true only when
            // PreviousScanResultId is null, ScanType is not ChangeScan, and the progress stage is
            // not Fetching. For example, a new non-change scan in a later stage gives true, while
            // any result with a previous id gives false.
            this.CreateMap<DataContracts.ScanResult, ScanResultModel>()
                .ForMember(dest => dest.StatisticDelta, opt => opt.Ignore())
                .ForMember(dest => dest.IsParentNode, opt => opt.MapFrom(source =>
                    source.PreviousScanResultId == null && source.ScanType != ScanType.ChangeScan &&
                    source.Progress.Stage != ScanStage.Fetching))
                .ReverseMap();

            // The Ignore follows ReverseMap, so it applies only from the creation model to the
            // contract, where ProjectId is left unset.
            this.CreateMap<DataContracts.ScanResult, ScanResultCreationModel>()
                .ReverseMap()
                .ForMember(dest => dest.ProjectId, opt => opt.Ignore());

            // One-way map that fills only ScanResultId, taken from the model's Id, and ProjectId.
            // The queue item's own Id, status, timing, user and other ignored members stay at
            // their defaults for other code to set.
            this.CreateMap<ScanResultModel, AI.Domain.ScanScheduler.ScanQueueItem>()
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

            CreateMap<DataContracts.Issue.IssueUpdateData, IssueUpdatedInfoModel>()
                .ReverseMap();

            // The message Id is not taken from the update data.
            CreateMap<DataContracts.Issue.IssuesUpdatedData, IssuesUpdatedMessage>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ReverseMap();
        }
    }
}
