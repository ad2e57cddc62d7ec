/*
 * Registers AutoMapper maps between enterprise project, role and wizard models and their message
 * or domain counterparts. The constructor calls MapProject, which declares all maps when the
 * profile is loaded into a mapper configuration. Create-project data goes both ways: the flat
 * CreatedProjectDescriptor is filled from a nested model plus its WhiteBox settings, and split
 * back the same way. Sorting options are built by CreateProjectSortModel instead of by matching
 * member names.
 */
using AI.Domain;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Models;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;
using Messages.DataContracts.Enums.Extensions;
using Messages.DataContracts.ScanSettings;
using Messages.Enterprise;
using ProjectModel = AI.Enterprise.Models.Project.ProjectModel;

namespace AI.Enterprise.Mappings
{
    public class InfrastructureMappingProfile : Profile
    {
        public InfrastructureMappingProfile()
        {
            MapProject();
        }

        private void MapProject()
        {
            CreateMap<ProjectWithBaseSourceInfoModel, ProjectWithSourceInfo>();
            CreateMap<ProjectModel, RemoteProjectName>()
                .ForMember(x => x.Name, opt => opt.MapFrom(x => x.Name));

            // Languages is ignored because the constructor already converts it, so the later
            // member-mapping pass does not overwrite the converted list.
            CreateMap<OrderingProjectParams, ProjectSortingOptionsModel>()
                .ForMember(dest => dest.Languages, opt => opt.Ignore())
                .ConstructUsing((p, _) => CreateProjectSortModel(p));

            CreateMap<RoleModel, Role>()
                .ForMember(x => x.Permissions, opt => opt.MapFrom(x => x.Permissions))
                .ForMember(x => x.Name, opt => opt.MapFrom(x => x.Name));
            // IncludeMembers fills the remaining descriptor members from the WhiteBox object
            // through the WhiteBoxSettingsModel map below, and BranchId has no source here.
            CreateMap<BaseCreateProjectModel, CreatedProjectDescriptor>()
                .IncludeMembers(exp => exp.WhiteBox)
                .ForMember(dest => dest.BranchId, opt => opt.Ignore())
                .ForMember(dest => dest.ProgrammingLanguages, opt =>
                    opt.MapFrom(src => src.Languages));
            // Id, Name, languages and URL are ignored here so that they come only from the parent
            // BaseCreateProjectModel map that includes this one.
            CreateMap<WhiteBoxSettingsModel, CreatedProjectDescriptor>()
                .ForMember(dest => dest.SearchForStaticCodeAnalysisEnabled, opt =>
                    opt.MapFrom(src => src.StaticCodeAnalysisEnabled))
                .ForMember(dest => dest.SearchWithScaEnabled, opt =>
                    opt.MapFrom(src => src.SearchWithScaEnabled))
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.BranchId, opt => opt.Ignore())
                .ForMember(dest => dest.Name, opt => opt.Ignore())
                .ForMember(dest => dest.ProgrammingLanguages, opt => opt.Ignore())
                .ForMember(dest => dest.ProjectUrl, opt => opt.Ignore());

            CreateMap<CreatedProjectDescriptor, WhiteBoxSettingsModel>()
                .ForMember(dest => dest.StaticCodeAnalysisEnabled, opt =>
                    opt.MapFrom(src => src.SearchForStaticCodeAnalysisEnabled));

            // WhiteBox is mapped from the whole descriptor through the reverse settings map above,
            // and the black-box members have no counterpart in the descriptor.
            CreateMap<CreatedProjectDescriptor, BaseCreateProjectModel>()
                .ForMember(dest => dest.WhiteBox, opt =>
                    opt.MapFrom(src => src))
                .ForMember(dest => dest.BlackBox, opt => opt.Ignore())
                .ForMember(dest => dest.BlackBoxEnabled, opt => opt.Ignore())
                .ForMember(dest => dest.Languages, opt =>
                    opt.MapFrom(src => src.ProgrammingLanguages));

            CreateMap<StartRemoteScanParams, CreatingProjectParams>();
        }

        /// <summary>
        /// A null source gives a null sorting model, and otherwise it copies the name and converts
        /// the language list.
        /// </summary>
        private ProjectSortingOptionsModel CreateProjectSortModel(OrderingProjectParams orderingParams)
        {
            if (orderingParams is null)
            {
                return null;
            }

            return new ProjectSortingOptionsModel
            {
                ProjectName = orderingParams.ProjectName,
                Languages = orderingParams.Languages.ToProgrammingLanguages()
            };
        }
    }
}
