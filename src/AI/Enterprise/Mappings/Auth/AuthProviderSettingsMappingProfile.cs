/*
 * AutoMapper profile that converts scheme-specific provider settings (LDAP, OpenID Connect, SAML2)
 * and certificates between settings types and API models. It also builds the combined AuthProvider
 * settings model by hand in both directions. Both hand-built maps resolve their nested settings
 * and mapping lists through context.Mapper. They therefore depend on the maps registered here and
 * the UserMapping and RoleMapping maps in AuthProviderMappingProfile being in the same
 * configuration.
 */
using System.Collections.Generic;
using AI.Domain.ExternalAuth;
using AI.Domain.ExternalAuth.Enums;
using AuthProviderScheme = AI.Enterprise.Configuration.AuthProviderScheme;
using UserMapping = AI.Enterprise.Security.Settings.UserMapping;
using LdapSettings = AI.Enterprise.Security.Settings.LdapSettings;
using OpenIdSettings = AI.Enterprise.Security.Settings.OpenIdSettings;
using Saml2Settings = AI.Enterprise.Security.Settings.Saml2Settings;
using RoleMapping = AI.Enterprise.Security.Settings.RoleMapping;
using AI.Enterprise.Models.ExternalAuth;
using AutoMapper;

namespace AI.Enterprise.Mappings.Auth;

public class AuthProviderSettingsMappingProfile : Profile
{
    public AuthProviderSettingsMappingProfile()
    {
        CreateMap<LdapSettings, LdapSettingsModel>().ReverseMap();
        CreateMap<OpenIdSettings, OpenIdSettingsModel>().ReverseMap();
        // MemberList.Source validates that every Saml2SettingsModel member has a destination,
        // rather than every Saml2Settings member.
        CreateMap<Saml2SettingsModel, Saml2Settings>(MemberList.Source).ReverseMap();

        CreateMap<AuthProvider, AuthProviderSettingsModel>()
            .ConstructUsing((p, context) =>
            {
                var s = new AuthProviderSettingsModel
                {
                    Id = p.Id,
                    Name = p.Name,
                    Scheme = p.Scheme
                };

                // Only the settings block that matches Scheme is mapped; for example, an Ldap
                // provider leaves OpenIdSettings and Saml2Settings unset. A scheme outside these
                // three cases leaves all three settings blocks unset.
                switch (p.Scheme)
                {
                    case AuthProviderScheme.Ldap:
                        s.LdapSettings = context.Mapper.Map<LdapSettingsModel>(p.LdapSettings);
                        break;
                    case AuthProviderScheme.OpenIdConnect:
                        s.OpenIdSettings = context.Mapper.Map<OpenIdSettingsModel>(p.OpenIdSettings);
                        break;
                    case AuthProviderScheme.Saml2:
                        s.Saml2Settings = context.Mapper.Map<Saml2SettingsModel>(p.Saml2Settings);
                        break;
                }

                // The collections are converted element by element through the UserMapping and
                // RoleMapping maps in AuthProviderMappingProfile.
                s.UserMappings = context.Mapper.Map<IReadOnlyCollection<UserMappingModel>>(p.UserMappings);
                s.RoleMappings = context.Mapper.Map<IReadOnlyCollection<RoleMappingModel>>(p.RoleMappings);

                return s;
            })
            .ForAllMembers(x => x.Ignore());

        // Unlike the outbound map, this one maps all three settings blocks whatever the Scheme is.
        // Id is not set, so the new AuthProvider keeps its default Id.
        CreateMap<AuthProviderSettingsBaseModel, AuthProvider>()
            .ConstructUsing((p, context) => new AuthProvider
            {
                Name = p.Name,
                Scheme = p.Scheme,
                LdapSettings = context.Mapper.Map<LdapSettings>(p.LdapSettings),
                OpenIdSettings = context.Mapper.Map<OpenIdSettings>(p.OpenIdSettings),
                Saml2Settings = context.Mapper.Map<Saml2Settings>(p.Saml2Settings),
                UserMappings = context.Mapper.Map<IReadOnlyCollection<UserMapping>>(p.UserMappings),
                RoleMappings = context.Mapper.Map<IReadOnlyCollection<RoleMapping>>(p.RoleMappings),
            })
            .ForAllMembers(x => x.Ignore());

        // Certificates map by matching member names in both directions.
        CreateMap<Cert, CertModel>().ReverseMap();
    }
}
