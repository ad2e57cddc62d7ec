/*
 * Configures AutoMapper conversions between change-history models and domain rows. Detail and
 * sync-info types map both ways by matching members.
 */
namespace AI.Enterprise.Mappings.ChangeHistory
{
    using AI.Domain.ChangeHistory;
    using AI.Domain.Initiator;
    using AI.Enterprise.Models.ChangeHistory;
    using AI.Enterprise.Models.Initiator;

    using AutoMapper;

    public class ProjectChangeHistoryRowMappingProfile : Profile
    {
        public ProjectChangeHistoryRowMappingProfile()
        {
            MapChangeHistoryRows();
        }

        private void MapChangeHistoryRows()
        {
            // The model's single Initiator is split across three row fields by its type. A token's
            // Id goes to AccessTokenId, a user's Id goes to UserId, and a system initiator only
            // sets InitiatorIsSystem to true.
            CreateMap<ChangeHistoryRowModel, ChangeHistoryRow>()
               .ForMember(t => t.AccessTokenId, opt =>
                {
                    // Each precondition also checks for null, so a model with no initiator leaves
                    // all three fields at their defaults.
                    opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.Token);
                    opt.MapFrom(s => s.Initiator.Id);
                })
               .ForMember(t => t.UserId, opt =>
                {
                    opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.User);
                    opt.MapFrom(s => s.Initiator.Id);
                })
               .ForMember(t => t.InitiatorIsSystem, opt =>
                   {
                       opt.PreCondition(s => s.Initiator != null && s.Initiator.Type == InitiatorType.System);
                       opt.MapFrom(s => true);
                   });

            // No map rebuilds Initiator from the row, so it stays unset on the resulting model.
            CreateMap<ChangeHistoryRow, ChangeHistoryRowModel>()
                .ForMember(x => x.Initiator, opt =>
                {
                    opt.Ignore();
                });
                    

            CreateMap<ChangeHistoryDetailModel, ChangeHistoryDetail>().ReverseMap();

            CreateMap<SyncInfoModel, SyncInfo>().ReverseMap();
        }
    }
}
