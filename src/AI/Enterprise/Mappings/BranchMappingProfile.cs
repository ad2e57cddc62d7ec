/*
 * Registers AutoMapper maps between branch domain types and the Enterprise branch models; only the
 * BranchBase map runs both ways, and BranchModel maps back onto a Branch entity. The maps apply
 * once AutoMapper loads this profile into its configuration.
 */
namespace AI.Enterprise.Mappings
{
    using AI.Domain.Branch;
    using AI.Enterprise.Models.Branch;
    using Messages.DataContracts.SourcesSettings;

    public sealed class BranchMappingProfile : AutoMapper.Profile
    {
        public BranchMappingProfile()
        {
            MapSettings();
        }

        private void MapSettings()
        {
            CreateMap<BranchBase, BranchBaseModel>().ReverseMap();

            CreateMap<BranchWithSourcesSettings, BranchModel>()
                .ForMember(dst => dst.Id, opt =>
                {
                    // A null Branch skips Id, Name and Description, so they keep the destination's
                    // existing values instead of throwing on src.Branch.
                    opt.PreCondition(src => src.Branch != null);
                    opt.MapFrom(src => src.Branch.Id);
                })
                .ForMember(dst => dst.Name, opt =>
                {
                    opt.PreCondition(src => src.Branch != null);
                    opt.MapFrom(src => src.Branch.Name);
                })
                .ForMember(dst => dst.Description, opt =>
                {
                    opt.PreCondition(src => src.Branch != null);
                    opt.MapFrom(src => src.Branch.Description);
                })
                .ForMember(dst => dst.SourcesChangingDate, opt =>
                {
                    opt.PreCondition(src => src.SourcesSettings != null);
                    opt.MapFrom(src => src.SourcesSettings.ChangingDate);
                })
                .ForMember(dst => dst.SourcesUpdater, opt =>
                {
                    // The null-conditional covers both a missing settings object and a missing
                    // updater, so SourcesUpdater is set only when both exist.
                    opt.PreCondition(src => src.SourcesSettings?.Updater != null);
                    opt.MapFrom(src => src.SourcesSettings.Updater);
                });

            // These four members are never written from the model, so mapping onto an existing
            // Branch keeps their values.
            CreateMap<BranchModel, Branch>()
                .ForMember(dest => dest.CreationDate, opt => opt.Ignore())
                .ForMember(dest => dest.LastScanDate, opt => opt.Ignore())
                .ForMember(dest => dest.SourcesSettingsId, opt => opt.Ignore())
                .ForMember(dest => dest.ProjectId, opt => opt.Ignore());

            // Convention maps: members are matched by name.
            CreateMap<ProjectWithBranchCreationResult, ProjectWithBranchCreationResultModel>();

            CreateMap<BranchWithScanInfo, BranchWithScanInfoModel>();

            CreateMap<Branch, BranchLightModel>();
        }
    }
}
