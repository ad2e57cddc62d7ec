/*
 * AutoMapper profile that converts auth-provider records, users, user and role mappings, and LDAP
 * sync state between API models and domain types. Audit dates and server-managed flags are ignored
 * on the inbound side, so mapped models cannot set them. The user and role mapping maps registered
 * here are also used by the nested mapping calls in AuthProviderSettingsMappingProfile.
 */
using System.Linq.Expressions;
using AI.Domain.ExternalAuth;
using UserMapping = AI.Enterprise.Security.Settings.UserMapping;
using RoleMapping = AI.Enterprise.Security.Settings.RoleMapping;
using AI.Enterprise.Models.ExternalAuth;
using AI.Enterprise.Models.User;
using AI.Domain.User;
using AutoMapper;

namespace AI.Enterprise.Mappings.Auth;

public class AuthProviderMappingProfile : Profile
{
    public AuthProviderMappingProfile()
    {
        CreateMap<AuthProviderModel, AuthProviderBase>()
            .ForMember(p => p.CreatedDate, opt => opt.Ignore())
            .ForMember(p => p.ModifiedDate, opt => opt.Ignore());

        CreateMap<AuthProviderBase, AuthProviderModel>();

        // SettingsId takes the source's Id, while the destination's own Id is ignored and keeps
        // its existing or default value.
        CreateMap<AuthProvider, AuthProviderBase>()
            .ForMember(p => p.SettingsId, opt => opt.MapFrom(p => p.Id))
            .ForMember(p => p.CreatedDate, opt => opt.Ignore())
            .ForMember(p => p.Id, opt => opt.Ignore())
            .ForMember(p => p.ModifiedDate, opt => opt.Ignore());

        CreateMap<AuthProviderSettingsBaseModel, AuthProviderBase>()
            .ForMember(p => p.CreatedDate, opt => opt.Ignore())
            .ForMember(p => p.Id, opt => opt.Ignore())
            .ForMember(p => p.SettingsId, opt => opt.Ignore())
            .ForMember(p => p.ModifiedDate, opt => opt.Ignore());

        // The ignored members are never taken from a UserModel. ReverseMap builds the
        // User-to-UserModel direction without these ignores.
        CreateMap<UserModel, Domain.User.User>()
            .ForMember(p => p.CreatedDate, opt => opt.Ignore())
            .ForMember(p => p.ModifiedDate, opt => opt.Ignore())
            .ForMember(p => p.PasswordChangeRequired, opt => opt.Ignore())
            .ForMember(p => p.IsExternal, opt => opt.Ignore())
            .ForMember(p => p.IsActive, opt => opt.Ignore())
            .ForMember(p => p.AuthProvider, opt => opt.Ignore())
            .ForMember(p => p.LastLoginDate, opt => opt.Ignore())
            .ReverseMap();

        CreateMap<UserMappingModel, UserMapping>().ReverseMap();
        // MemberList.Source makes configuration validation require that every RoleMappingModel
        // member is mapped, rather than every RoleMapping member.
        CreateMap<RoleMappingModel, RoleMapping>(MemberList.Source).ReverseMap();

        // One-way only: no map from the model back to the domain type is registered.
        CreateMap<Domain.Auth.LdapSyncState, Models.Auth.LdapSyncStateModel>();
    }
}
