/*
 * Registers AutoMapper maps for the scan scheduler. Queue items map to queue models with initiator
 * and agent name left unset. Nullable scan progress maps to a progress model. Agents with projects
 * map to agent models, and their progress goes through the nullable progress map.
 */
using System;
using AI.Enterprise.Models.ScanScheduler;
using AI.Domain.Scan;
using AI.Domain.ScanScheduler;
using AI.Enterprise.Models.Initiator;
using AutoMapper;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;

namespace AI.Enterprise.Mappings.ScanScheduler
{
    public class ScanSchedulerMappingProfile : Profile
    {
        public ScanSchedulerMappingProfile()
        {
            CreateMap<ScanQueueItem, ScanQueueModel>()
                .ForMember(x => x.Initiator, opt => opt.Ignore())
                .ForMember(x => x.AgentName, opt => opt.Ignore());

            // A null progress returns the destination passed in unchanged without building a new
            // model. Otherwise a new model copies stage, sub-stage and value.
            CreateMap<ScanProgress?, ScanProgressModel>().ConvertUsing(((source, dest, context) =>
            {
                if (!source.HasValue)
                {
                    return dest;
                }
                return new ScanProgressModel
                {
                    Stage = source.Value.Stage,
                    SubStage = source.Value.SubStage,
                    Value = source.Value.Value
                };
            }));

            CreateMap<ScanAgentWithProject, ScanAgentModel>().ForMember(x => x.Progress, opt => opt.MapFrom(x => x.Progress));
        }
    }
}
