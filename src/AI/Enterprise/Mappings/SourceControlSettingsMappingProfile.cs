/*
 * Defines AutoMapper maps that build SourceControlSettings from three wizard models, and a
 * ProjectVersionControlSourceModel from the settings model. Each map explicitly ignores the
 * destination members it does not set, and trims its string fields in an AfterMap step. The
 * profile takes effect only once it is added to an AutoMapper configuration.
 */
using System;
using AI.Enterprise.Contracts.Model.ProjectWizard;
using AutoMapper;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Mappings
{
    public class SourceControlSettingsMappingProfile : Profile
    {
        public SourceControlSettingsMappingProfile()
        {
            // Maps connection and credential data, but not project, branch or catalog. User is
            // filled only for UserNamePassword credentials and is otherwise an empty string. For
            // other credential types, Password falls back to the token. For example, with
            // token-type credentials, Password null and AuthenticationToken "abc", the result is
            // User "" and Password "abc".
            CreateMap<SourceControlConnectionSettingsModel, SourceControlSettings>()
                .ForMember(p => p.Branch, opt => opt.Ignore())
                .ForMember(p => p.Catalog, opt => opt.Ignore())
                .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
                .ForMember(p => p.CredentialsId, opt => opt.Ignore())
                .ForMember(p => p.IncludeSubmodules, opt => opt.Ignore())
                .ForMember(p => p.Project, opt => opt.Ignore())
                .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
                .ForMember(p => p.User, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentalsType.UserNamePassword ? p.Login : string.Empty))
                .ForMember(p => p.Password, opt => opt.MapFrom(p => p.SourceControlCredentialsType == SourceControlCredentalsType.UserNamePassword ? p.Password : p.Password ?? p.AuthenticationToken))
                .ForMember(p => p.SourceControlCredentalsType, opt => opt.MapFrom(p => p.SourceControlCredentialsType))
                .AfterMap((_, dest) =>
                {
                    // AfterMap runs after every member has been mapped, so the trim sees the final
                    // URL. The null-conditional leaves a null URL null instead of throwing.
                    dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
                });

            // Covers the project side of the same settings: catalog from ProjectCollection,
            // submodules, and, by name, Project and Branch. It ignores the URL, repository type
            // and credential members, so those keep their default or existing values.
            CreateMap<SourceControlSettingsModel, SourceControlSettings>()
                .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
                .ForMember(p => p.CredentialsId, opt => opt.Ignore())
                .ForMember(p => p.Password, opt => opt.Ignore())
                .ForMember(p => p.RepositoryType, opt => opt.Ignore())
                .ForMember(p => p.RepositoryUrl, opt => opt.Ignore())
                .ForMember(p => p.SourceControlCredentalsType, opt => opt.Ignore())
                .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
                .ForMember(p => p.User, opt => opt.Ignore())
                .ForMember(p => p.Catalog, opt => opt.MapFrom(p => p.ProjectCollection))
                .ForMember(p => p.IncludeSubmodules, opt => opt.MapFrom(p => p.IncludesSubmodules))
                .AfterMap((_, dest) =>
                {
                    // Trimming Catalog here also trims the value just copied from
                    // ProjectCollection.
                    dest.Project = dest.Project?.Trim();
                    dest.Branch = dest.Branch?.Trim();
                    dest.Catalog = dest.Catalog?.Trim();
                });

            // Fills both connection and project members from one model. ScanTargetPath becomes the
            // repository URL. Unlike the first map, Password falls back to AuthenticationToken
            // whatever the credential type, and User is copied by name.
            CreateMap<ProjectVersionControlSourceModel, SourceControlSettings>()
                .ForMember(p => p.RepositoryUrl, opt => opt.MapFrom(src => src.ScanTargetPath))
                .ForMember(p => p.Branch, opt => opt.MapFrom(src => src.BranchName))
                .ForMember(p => p.Catalog, opt => opt.MapFrom(src => src.ProjectCollection))
                .ForMember(p => p.CheckoutDir, opt => opt.Ignore())
                .ForMember(p => p.UpdateSourcesBeforeScan, opt => opt.Ignore())
                .ForMember(p => p.Password, opt => opt.MapFrom(p => p.Password ?? p.AuthenticationToken))
                .AfterMap((_, dest) =>
                {
                    // All four free-text members are trimmed, with nulls kept as null.
                    dest.Project = dest.Project?.Trim();
                    dest.RepositoryUrl = dest.RepositoryUrl?.Trim();
                    dest.Branch = dest.Branch?.Trim();
                    dest.Catalog = dest.Catalog?.Trim();
                });
            
            // Reverse direction: copies only branch, submodule and project fields into the source
            // model. Path, credentials, source type and update info are ignored.
            CreateMap<SourceControlSettingsModel, ProjectVersionControlSourceModel>()
                .ForMember(dest => dest.BranchName, opt => opt.MapFrom(src => src.Branch))
                .ForMember(dest => dest.IncludeSubmodules, opt => opt.MapFrom(src => src.IncludesSubmodules))
                .ForMember(dest => dest.ScanTargetPath, opt => opt.Ignore())
                .ForMember(dest => dest.User, opt => opt.Ignore())
                .ForMember(dest => dest.Password, opt => opt.Ignore())
                .ForMember(dest => dest.SourceControlCredentalsType, opt => opt.Ignore())
                .ForMember(dest => dest.RepositoryType, opt => opt.Ignore())
                .ForMember(dest => dest.AuthenticationToken, opt => opt.Ignore())
                .ForMember(dest => dest.SourceType, opt => opt.Ignore())
                .ForMember(dest => dest.LastDateTimeUpdate, opt => opt.Ignore())
                .ForMember(dest => dest.UpdaterInfo, opt => opt.Ignore())
                .ForMember(p => p.CredentialsId, opt => opt.Ignore())
                .ForMember(dest => dest.IsHidePathAndUser, opt => opt.Ignore())
                .AfterMap((_, dest) =>
                {
                    // ProjectCollection and Project come over by name matching; their values are
                    // trimmed here together with the renamed BranchName.
                    dest.ProjectCollection = dest.ProjectCollection?.Trim();
                    dest.Project = dest.Project?.Trim();
                    dest.BranchName = dest.BranchName?.Trim();
                });
        }
        
    }
}
