/*
 * Sets up the AutoMapper maps between project messages and the local project, role, sorting and
 * creation-settings models. The constructor first turns the given paths into SystemPath values and
 * then registers every map through MapProject. Creation settings keep white-box options nested
 * under WhiteBox while the descriptor holds them flat, so the two directions use IncludeMembers
 * one way and a whole-object MapFrom the other. The sort model is built by hand, because its
 * language list needs a conversion step.
 */
using AI.Common.PathUtils;
using AI.Domain.Permission;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Models.Permission;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;
using Messages.DataContracts.Enums.Extensions;
using Messages.Enterprise;
using CreatingProjectParams = Messages.Enterprise.CreatingProjectParams;
using StartRemoteScanParams = Messages.Enterprise.StartRemoteScanParams;

namespace AI.Enterprise.Mappings;
public class InfrastructureMappingProfile : Profile
{
    /// <summary>
    /// Filled once in the constructor from the caller's strings; as a HashSet, equal paths are held
    /// only once.
    /// </summary>
    private readonly HashSet<SystemPath> _excludedPaths;
    public InfrastructureMappingProfile(IEnumerable<string> excludedPaths)
    {
        _excludedPaths = excludedPaths.Select(SystemPathTools.AsPath).ToHashSet();

        // The maps must be registered while the profile is being constructed, before AutoMapper
        // reads its configuration.
        MapProject();
    }

    private void MapProject()
    {
        CreateMap<ProjectWithBaseSourceInfoModel, ProjectWithSourceInfo>();

        CreateMap<ProjectModel, RemoteProjectName>()
            .ForMember(x => x.Name, opt => opt.MapFrom(x => x.Name));

        // ConstructUsing builds the destination through CreateProjectSortModel. Languages is
        // ignored so that member mapping does not overwrite the list already converted by
        // ToProgrammingLanguages.
        CreateMap<OrderingProjectParams, ProjectSortingOptionsModel>()
            .ConstructUsing((p, _) => CreateProjectSortModel(p))
            .ForMember(dest => dest.Languages, opt => opt.Ignore());

        CreateMap<RoleModel, Role>()
            .ForMember(x => x.Permissions, opt =>
                opt.MapFrom(x => x.Permissions))
            .ForMember(x => x.Name, opt => opt.MapFrom(x => x.Name));

        // IncludeMembers pulls the matching members from WhiteBox onto the flat descriptor. It
        // relies on the WhiteBox map below, which ignores Id, Name, ProgrammingLanguages and
        // ProjectUrl, so those members come from this outer map instead.
        CreateMap<CreateProjectSettingsModel, CreatedProjectDescriptor>()
            .IncludeMembers(exp => exp.WhiteBox)
            .ForMember(dest => dest.ProgrammingLanguages,
                opt => opt.MapFrom(src => src.Languages));

        CreateMap<WhiteBoxSettingsModel, CreatedProjectDescriptor>()
            .ForMember(dest => dest.SearchForStaticCodeAnalysisEnabled,
                opt => opt.MapFrom(src => src.StaticCodeAnalysisEnabled))
            .ForMember(dest => dest.SearchWithScaEnabled,
                opt => opt.MapFrom(src => src.SearchWithScaEnabled))
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.Name, opt => opt.Ignore())
            .ForMember(dest => dest.ProgrammingLanguages, opt => opt.Ignore())
            .ForMember(dest => dest.ProjectUrl, opt => opt.Ignore());

        // Members other than StaticCodeAnalysisEnabled are matched by name.
        CreateMap<CreatedProjectDescriptor, WhiteBoxSettingsModel>()
            .ForMember(dest => dest.StaticCodeAnalysisEnabled,
                opt => opt.MapFrom(src => src.SearchForStaticCodeAnalysisEnabled));

        // The flat descriptor is mapped whole into WhiteBox; black-box fields, the repository and
        // the report recipients have no source in the descriptor and keep their defaults.
        CreateMap<CreatedProjectDescriptor, CreateProjectSettingsModel>()
            .ForMember(dest => dest.WhiteBox,
                opt => opt.MapFrom(src => src))
            .ForMember(dest => dest.BlackBox,
                opt => opt.Ignore())
            .ForMember(dest => dest.BlackBoxEnabled,
                opt => opt.Ignore())
            .ForMember(dest => dest.SourceControlSettings,
                opt => opt.Ignore())
            .ForMember(dest => dest.ReportEmailRecipients,
                opt => opt.Ignore())
            .ForMember(dest => dest.Languages,
                opt => opt.MapFrom(src => src.ProgrammingLanguages));

        // Every member is copied by matching name.
        CreateMap<StartRemoteScanParams, CreatingProjectParams>();
    }

    /// <summary>
    /// Returns null for a null source. Otherwise it copies the project name and converts the
    /// message's languages into programming-language values.
    /// </summary>
    private ProjectSortingOptionsModel? CreateProjectSortModel(OrderingProjectParams orderingParams)
    {
        if(orderingParams == null)
        {
            return null;
        }

        return new ()
        {
            ProjectName = orderingParams.ProjectName,
            Languages = orderingParams.Languages.ToProgrammingLanguages()
        };
    }
}
