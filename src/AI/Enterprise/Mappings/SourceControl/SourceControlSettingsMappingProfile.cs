/*
 * AutoMapper profile that builds VcsConnectionSettings from several wizard and settings models,
 * and also fills VcsConnectionSettingsModel and the branch checkout result model. The
 * connection-settings map reuses the credentials map through IncludeBase and adds the repository
 * URL and type. The credentials map copies only the secret that matches the chosen credentials
 * type. The target-model maps set only the submodule flag. Members a map ignores keep the
 * destination's current values when mapping onto an existing object.
 */
using AI.Domain.Branch;
using AI.Enterprise.Models.Branch;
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
        CreateMap<SourceControlConnectionSettingsModel, VcsConnectionSettings>()
            .IncludeBase<SourceControlCredentialsModel, VcsConnectionSettings>()
            .ForMember(p => p.RepositoryUrl, opt => opt.MapFrom(src => src.RepositoryUrl))
            .ForMember(p => p.RepositoryType, opt => opt.MapFrom(src => src.RepositoryType))
            .AfterMap((_, dest) =>
            {
                dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
            });

        // Secrets for other credential types are blanked. For example, with Ssh the User and
        // Password members become empty strings, AzurePersonalAccessToken becomes null, and only
        // SshKey is copied. The repository members are ignored here and left to the derived
        // connection map.
        CreateMap<SourceControlCredentialsModel, VcsConnectionSettings>()
            .ForMember(p => p.RepositoryUrl, opt => opt.Ignore())
            .ForMember(p => p.RepositoryType, opt => opt.Ignore())
            .ForMember(p => p.CredentialsId, opt => opt.Ignore())
            .ForMember(p => p.IncludeSubmodules, opt => opt.Ignore())
            .ForMember(p => p.User, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.Basic
                ? p.Login
                : string.Empty))
            .ForMember(p => p.Password, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.Basic
                ? p.Password
                : string.Empty))
            .ForMember(p => p.SshKey, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.Ssh
                ? p.SshKey
                : null))
            .ForMember(p => p.AzurePersonalAccessToken, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentialsType.AzurePersonalAccessToken
                ? p.AzurePersonalAccessToken
                : null))
            .ForMember(p => p.SourceControlCredentialsType, opt => opt.MapFrom(p => p.SourceControlCredentialsType));

        CreateMap<SourceControlTargetModel, VcsConnectionSettings>()
            .ForMember(p => p.CredentialsId, opt => opt.Ignore())
            .ForMember(p => p.Password, opt => opt.Ignore())
            .ForMember(p => p.RepositoryType, opt => opt.Ignore())
            .ForMember(p => p.RepositoryUrl, opt => opt.Ignore())
            .ForMember(p => p.SourceControlCredentialsType, opt => opt.Ignore())
            .ForMember(p => p.User, opt => opt.Ignore())
            .ForMember(p => p.SshKey, opt => opt.Ignore())
            .ForMember(p => p.IncludeSubmodules, opt =>
            {
                // When TargetEnvironment is null the member is skipped rather than dereferenced,
                // so IncludeSubmodules keeps the destination's existing value, or its default on a
                // new object.
                opt.PreCondition(src => src.TargetEnvironment is not null);
                opt.MapFrom(p => p.TargetEnvironment.IncludesSubmodules);
            })
            .ForMember(p => p.AzurePersonalAccessToken, opt => opt.Ignore());

        // Members other than Password map by matching names. A null Password becomes an empty
        // string, the same blank value the credentials map writes for non-Basic types.
        CreateMap<VcsConnectionSettingsModel, VcsConnectionSettings>()
            .ForMember(p => p.Password, opt => opt.MapFrom(p => p.Password
                                                                ?? string.Empty))
            .AfterMap((_, dest) =>
            {
                dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
            });

        CreateMap<SourceControlTargetModel, VcsConnectionSettingsModel>()
            .ForMember(dest => dest.CredentialsId, opt => opt.Ignore())
            .ForMember(dest => dest.Password, opt => opt.Ignore())
            .ForMember(dest => dest.RepositoryType, opt => opt.Ignore())
            .ForMember(dest => dest.RepositoryUrl, opt => opt.Ignore())
            .ForMember(dest => dest.SourceControlCredentialsType, opt => opt.Ignore())
            .ForMember(dest => dest.User, opt => opt.Ignore())
            .ForMember(dest => dest.SshKey, opt => opt.Ignore())
            .ForMember(dest => dest.IncludeSubmodules, opt =>
            {
                // Same guard as the VcsConnectionSettings target map. A missing TargetEnvironment
                // leaves the model's IncludeSubmodules unchanged.
                opt.PreCondition(src => src.TargetEnvironment is not null);
                opt.MapFrom(src => src.TargetEnvironment.IncludesSubmodules);
            })
            .ForMember(dest => dest.AzurePersonalAccessToken, opt => opt.Ignore());

        // Relies entirely on AutoMapper's name-matching convention.
        CreateMap<VcsBranchCheckoutResult, VcsBranchCheckoutResultModel>();
    }
}
