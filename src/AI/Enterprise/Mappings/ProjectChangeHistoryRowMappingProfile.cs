/*
 * Converts change-history rows between model and entity. Toward the entity, the model's single
 * Initiator is split by its Type into AccessTokenId, UserId or InitiatorIsSystem. The reverse map
 * ignores Initiator, so a row read back from an entity carries none.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class ProjectChangeHistoryRowMappingProfile : Profile
    {
        public ProjectChangeHistoryRowMappingProfile()
        {
            CreateMap<ProjectChangeHistoryRowModel, ProjectChangeHistoryRowEntity>()
                 .ForMember(t => t.AccessTokenId,
                            opt => {
                                // Each precondition also guards against a null Initiator, and a
                                // failed one skips the member, so a User initiator with Id 5 sets
                                // only UserId to 5.
                                opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.AccessToken);
                                opt.MapFrom(s => s.Initiator.Id);
                            })
                 .ForMember(t => t.UserId,
                            opt => {
                                opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.User);
                                opt.MapFrom(s => s.Initiator.Id);
                            })
                 .ForMember(t => t.InitiatorIsSystem,
                            opt => {
                                // A system initiator stores no Id, only this flag set to true.
                                opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.System);
                                opt.MapFrom(s => true);
                            });

            CreateMap<ProjectChangeHistoryRowEntity, ProjectChangeHistoryRowModel>()
                .ForMember(x => x.Initiator, opt => opt.Ignore());

            CreateMap<ChangeHistoryDetailModel, ChangeHistoryDetailEntity>()
               .ReverseMap();
        }
    }
}
