/*
 * An AutoMapper profile that turns the project wizard's source-control models into scan-settings
 * SourceControlSettings, and copies the wizard's location fields into
 * ProjectVersionControlSourceModel. Each of the four maps is independent and ends with an AfterMap
 * step that trims string members once member mapping has finished. The connection map and the
 * settings map mostly cover complementary members. The connection map fills the repository and
 * credentials, while the settings map fills project, branch, catalog and submodules.
 */
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;

namespace AI.Enterprise.Mappings.SourceControl;
public class SourceControlSettingsMappingProfile : Profile
{
    public SourceControlSettingsMappingProfile()
    {
        // Credentials depend on the credentials type. Basic or NTLM gives User = Login and the
        // plain Password. Any other type gives User = empty string and Password = Password, or
        // AuthenticationToken when Password is null. For example, a token login with Password null
        // and token "t" yields Password "t". SshKey is kept only for SSH and is null otherwise.
        CreateMap<SourceControlConnectionSettingsModel, SourceControlSettings>()
            .ForMember(p => p.Branch, opt => opt.Ignore())
            .ForMember(p => p.Catalog, opt => opt.Ignore())
            .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
            .ForMember(p => p.CredentialsId, opt => opt.Ignore())
            .ForMember(p => p.IncludeSubmodules, opt => opt.Ignore())
            .ForMember(p => p.Project, opt => opt.Ignore())
            .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
            .ForMember(p => p.User, opt => opt
                .MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.Basic ||
                              p.SourceControlCredentialsType == SourceControlCredentialsType.NTLM
                            ? p.Login
                            : string.Empty))
            .ForMember(p => p.Password, opt => opt
                .MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.Basic ||
                              p.SourceControlCredentialsType == SourceControlCredentialsType.NTLM
                            ? p.Password
                            : p.Password ?? p.AuthenticationToken))
            .ForMember(p => p.SshKey, opt => opt
                .MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.SSH ? p.SshKey : null))
            .ForMember(p => p.SourceControlCredentialsType, opt => opt.MapFrom(p => p.SourceControlCredentialsType))
            .AfterMap((_, dest) =>
            {
                // RepositoryUrl is mapped by matching name. Trimming runs after mapping, and the
                // null-conditional leaves a null URL null instead of throwing.
                dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
            });

        // Ignored members are not written by this map, so they stay at their defaults or prior
        // values. Catalog and IncludeSubmodules need explicit sources because the model's names
        // differ. Project and Branch map by matching name.
        CreateMap<SourceControlSettingsModel, SourceControlSettings>()
            .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
            .ForMember(p => p.CredentialsId, opt => opt.Ignore())
            .ForMember(p => p.Password, opt => opt.Ignore())
            .ForMember(p => p.RepositoryType, opt => opt.Ignore())
            .ForMember(p => p.RepositoryUrl, opt => opt.Ignore())
            .ForMember(p => p.SourceControlCredentialsType, opt => opt.Ignore())
            .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
            .ForMember(p => p.User, opt => opt.Ignore())
            .ForMember(p => p.SshKey, opt => opt.Ignore())
            .ForMember(p => p.Catalog, opt => opt.MapFrom(p => p.ProjectCollection))
            .ForMember(p => p.IncludeSubmodules, opt => opt.MapFrom(p => p.IncludesSubmodules))
            .AfterMap((_, dest) =>
            {
                dest.Project = dest.Project?.Trim();
                dest.Branch = dest.Branch?.Trim();
                dest.Catalog = dest.Catalog?.Trim();
            });

        // Unlike the connection map, Password falls back to AuthenticationToken whatever the
        // credentials type. User, SshKey and CredentialsId are not ignored here and map by name.
        CreateMap<ProjectVersionControlSourceModel, SourceControlSettings>()
            .ForMember(p => p.RepositoryUrl, opt => opt.MapFrom(src => src.ScanTargetPath))
            .ForMember(p => p.Branch, opt => opt.MapFrom(src => src.BranchName))
            .ForMember(p => p.Catalog, opt => opt.MapFrom(src => src.ProjectCollection))
            .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
            .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
            .ForMember(p => p.Password, opt => opt.MapFrom(p => p.Password ?? p.AuthenticationToken))
            .AfterMap((_, dest) =>
            {
                // Each string is trimmed only when non-null, so missing values stay null.
                dest.Project = dest.Project?.Trim();
                dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
                dest.Branch = dest.Branch?.Trim();
                dest.Catalog = dest.Catalog?.Trim();
            });

        // Only location fields are copied. Branch becomes BranchName, and the credentials,
        // repository type and ScanTargetPath are left untouched.
        CreateMap<SourceControlSettingsModel, ProjectVersionControlSourceModel>()
            .ForMember(dest => dest.BranchName, opt => opt.MapFrom(src => src.Branch))
            .ForMember(dest => dest.IncludeSubmodules, opt => opt.MapFrom(src => src.IncludesSubmodules))
            .ForMember(dest => dest.ScanTargetPath, opt => opt.Ignore())
            .ForMember(dest => dest.User, opt => opt.Ignore())
            .ForMember(dest => dest.Password, opt => opt.Ignore())
            .ForMember(dest => dest.SshKey, opt => opt.Ignore())
            .ForMember(dest => dest.SourceControlCredentialsType, opt => opt.Ignore())
            .ForMember(dest => dest.RepositoryType, opt => opt.Ignore())
            .ForMember(dest => dest.AuthenticationToken, opt => opt.Ignore())
            .ForMember(p => p.CredentialsId, opt => opt.Ignore())
            .AfterMap((_, dest) =>
            {
                // ProjectCollection and Project arrive by matching name. All three are trimmed
                // after mapping, and nulls stay null.
                dest.ProjectCollection = dest.ProjectCollection?.Trim();
                dest.Project = dest.Project?.Trim();
                dest.BranchName = dest.BranchName?.Trim();
            });
    }
}
