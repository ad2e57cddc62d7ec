/*
 * Maps project change history rows between the contract model and the entity, and maps details and
 * sync info both ways. On the way in, the model's single Initiator is spread across separate
 * entity columns by its type. On the way out, Initiator is not rebuilt.
 */
using AI.Domain.ChangeHistory;
using AI.Domain.Initiator;
using AI.Enterprise.Models.ChangeHistory;
using AI.Enterprise.Models.Initiator;
using AutoMapper;
using ProjectChangeHistoryRow = AI.Enterprise.Contracts.ProjectChangeHistoryRowEntity;
using ProjectChangeHistoryRowModel = AI.Enterprise.Contracts.Model.ProjectChangeHistoryRowModel;
using ChangeHistoryDetail = AI.Enterprise.Contracts.ChangeHistoryDetailEntity;
using ChangeHistoryDetailModel = AI.Enterprise.Contracts.ChangeHistoryDetailModel;
using InitiatorType = AI.Enterprise.Contracts.Model.Initiator.InitiatorType;



namespace AI.Enterprise.Mappings.ChangeHistory;

public class ProjectChangeHistoryRowMappingProfile : Profile

{

    public ProjectChangeHistoryRowMappingProfile()

    {

        MapChangeHistoryRows();

    }


    private void MapChangeHistoryRows()

    {

        // An Initiator of {Type = User, Id = 5} sets UserId to 5 and skips AccessTokenId and
        // InitiatorIsSystem. A null Initiator skips all three, and the null checks keep Id from
        // being read off a missing initiator.
        CreateMap<ProjectChangeHistoryRowModel, ProjectChangeHistoryRow>()

            .ForMember(t => t.AccessTokenId, opt =>

            {

                opt.PreCondition(s => s.Initiator != null && 
                                      s.Initiator.Type == InitiatorType.AccessToken);

                opt.MapFrom(s => s.Initiator.Id);

            })

            .ForMember(t => t.UserId, opt =>

            {

                opt.PreCondition(s => s.Initiator != null &&
                                      s.Initiator.Type == InitiatorType.User);

                opt.MapFrom(s => s.Initiator.Id);

            })

            .ForMember(t => t.InitiatorIsSystem, opt =>
            {
                opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.System);

                // The flag is set to true only for a System initiator and is otherwise skipped.
                opt.MapFrom(s => true);
            });


        CreateMap<ProjectChangeHistoryRow, ProjectChangeHistoryRowModel>()

            .ForMember(x => x.Initiator, opt =>

            {
                // Initiator is ignored, so a row read back comes out with no initiator set by this
                // map.
                opt.Ignore();
            });


        CreateMap<ChangeHistoryDetailModel, ChangeHistoryDetail>().ReverseMap();

        CreateMap<SyncInfoModel, SyncInfo>().ReverseMap();

    }
}
