/*
 * An AutoMapper profile that converts authentication provider settings both ways between the
 * configuration-side types and the Security.Settings types, and builds view models from stored
 * providers. The maps taking AuthProviderWithSettings pick the concrete settings type by a type
 * test or by Scheme. They then hand off to the per-type maps through context.Mapper, so those
 * per-type maps do the real member copying. Each constructor-based map ignores all members, so
 * AutoMapper does not overwrite what ConstructUsing built.
 */
using System;
using AI.Enterprise.Configuration;
using AI.Enterprise.Mappings.Auth;
using AI.Enterprise.Security.Mappers;
using AI.Enterprise.Security.Model;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class AuthProviderSettingsMappingProfile : Profile
    {
        public AuthProviderSettingsMappingProfile()
        {
            // MemberList.Source makes configuration validation check that every source member is
            // mapped, instead of every destination member. ReverseMap registers the opposite
            // direction too.
            CreateMap<LdapSettings, Security.Settings.LdapSettings>(MemberList.Source)
                .ReverseMap();

            // When Settings holds some other concrete type, the result is null rather than an
            // exception. Ignoring all members keeps AutoMapper from remapping the constructed
            // object from the wrapper's own members.
            CreateMap<AuthProviderWithSettings, Security.Settings.LdapSettings>()
                .ConstructUsing((p, context) =>
                    p.Settings is LdapSettings s
                        ? context.Mapper.Map<Security.Settings.LdapSettings>(s)
                        : null)
                .ForAllMembers(x => x.Ignore());

            // CaCertificate is never filled from the source, so it keeps whatever the destination
            // type initialises it to.
            CreateMap<OpenIdSettings, Security.Settings.OpenIdSettings>()
                .ForMember(x => x.CaCertificate, opt => opt.Ignore())
                .ForMember(x => x.ResponseMode, opt => opt
                    .MapFrom(x => OpenIdResponseConstantsContainer.MapResponseMode(x.ResponseMode)))
                .ForMember(x => x.ResponseType, opt => opt
                    .MapFrom(x => OpenIdResponseConstantsContainer.MapResponseType(x.ResponseType)));

            // Certificate files are Base64 strings here and byte arrays on the security side. The
            // null check keeps a missing file null instead of passing null to
            // Convert.FromBase64String, which throws. A malformed string still throws a
            // FormatException.
            CreateMap<Saml2Settings, Security.Settings.Saml2Settings>()
                .ForMember(x => x.SigningCertificate, opt => opt.Ignore())
                .ForMember(x => x.SigningPrivateKey, opt => opt.Ignore())
                .ForMember(x => x.SigningCertificateFile, opt => opt
                    .MapFrom(x => x.SigningCertificateFile != null
                        ? Convert.FromBase64String(x.SigningCertificateFile)
                        : null))
                .ForMember(x => x.SignatureValidationCertificateFile, opt => opt
                    .MapFrom(x => x.SignatureValidationCertificateFile != null
                        ? Convert.FromBase64String(x.SignatureValidationCertificateFile)
                        : null))
                .ForMember(x => x.SignatureAlgorithm, opt => opt
                    .MapFrom(x => AuthConstantsContainer.MapSignAlgorithm(x.SignatureAlgorithm)))
                .ForMember(x => x.NameIdPolicy, opt => opt
                    .MapFrom(x => AuthConstantsContainer.MapNameIdPolicy(x.NameIdPolicy)));

            // The reverse direction encodes bytes back to Base64, with the same null guard, and
            // calls the same-named constant helpers.
            CreateMap<Security.Settings.Saml2Settings, Saml2Settings>()
                .ForMember(x => x.SigningCertificateFile, opt => opt
                    .MapFrom(x => x.SigningCertificateFile != null
                        ? Convert.ToBase64String(x.SigningCertificateFile)
                        : null))
                .ForMember(x => x.SignatureValidationCertificateFile, opt => opt
                    .MapFrom(x => x.SignatureValidationCertificateFile != null
                        ? Convert.ToBase64String(x.SignatureValidationCertificateFile)
                        : null))
                .ForMember(x => x.SignatureAlgorithm, opt => opt
                    .MapFrom(x => AuthConstantsContainer.MapSignAlgorithm(x.SignatureAlgorithm)))
                .ForMember(x => x.NameIdPolicy, opt => opt
                    .MapFrom(x => AuthConstantsContainer.MapNameIdPolicy(x.NameIdPolicy)));

            // Works like the LDAP wrapper map: a Saml2Settings payload is mapped, and anything
            // else gives null.
            CreateMap<AuthProviderWithSettings, Security.Settings.Saml2Settings>()
                .ConstructUsing((p, context) =>
                    p.Settings is Saml2Settings s
                        ? context.Mapper.Map<Security.Settings.Saml2Settings>(s)
                        : null)
                .ForAllMembers(x => x.Ignore());

            // A non-OpenID payload gives null.
            CreateMap<AuthProviderWithSettings, Security.Settings.OpenIdSettings>()
                .ConstructUsing((p, context) =>
                    p.Settings is OpenIdSettings s
                        ? context.Mapper.Map<Security.Settings.OpenIdSettings>(s)
                        : null)
                .ForAllMembers(x => x.Ignore());

            // Reverse of the OpenID map above. Response mode and type pass through the same
            // container helpers.
            CreateMap<Security.Settings.OpenIdSettings, OpenIdSettings>()
                .ForMember(x => x.ResponseMode, opt => opt
                    .MapFrom(x => OpenIdResponseConstantsContainer.MapResponseMode(x.ResponseMode)))
                .ForMember(x => x.ResponseType, opt => opt
                    .MapFrom(x => OpenIdResponseConstantsContainer.MapResponseType(x.ResponseType)));

            CreateMap<AuthProviderWithSettings, AuthProviderViewModel>()
                .ConstructUsing((p, context) =>
                {
                    var s = new AuthProviderViewModel
                    {
                        Id = p.Id,
                        Name = p.Name,
                        Scheme = p.Scheme,
                        Enabled = p.Enabled
                    };
                    // For OpenIdConnect, the Settings object is mapped directly, so a mismatched
                    // payload type reaches the per-type map as is. Ldap and Saml2 map the whole
                    // provider through the wrapper maps, so a mismatch yields null. For example,
                    // Scheme Saml2 with an LdapSettings payload gives null Settings. Any other
                    // scheme keeps the initialiser's value.
                    s.Settings = p.Scheme switch
                    {
                        Configuration.AuthProviderScheme.OpenIdConnect =>
                            context.Mapper.Map<Security.Settings.OpenIdSettings>(p.Settings),

                        Configuration.AuthProviderScheme.Ldap =>
                            context.Mapper.Map<Security.Settings.LdapSettings>(p),

                        Configuration.AuthProviderScheme.Saml2 =>
                            context.Mapper.Map<Security.Settings.Saml2Settings>(p),

                        _ => s.Settings
                    };
                    return s;
                })
                .ForAllMembers(x => x.Ignore());

            // Id is not copied, so the new object keeps its default Id. Settings is converted from
            // the base model's Settings according to Scheme.
            CreateMap<AuthProviderBaseModel, AuthProviderWithSettings>()
                .ConstructUsing((p, context) =>
                {
                    var s = new AuthProviderWithSettings
                    {
                        Name = p.Name,
                        Scheme = p.Scheme,
                        Enabled = p.Enabled
                    };
                    s.Settings = p.Scheme switch
                    {
                        Configuration.AuthProviderScheme.OpenIdConnect =>
                            context.Mapper.Map<OpenIdSettings>(p.Settings),

                        Configuration.AuthProviderScheme.Ldap =>
                            context.Mapper.Map<LdapSettings>(p.Settings),

                        Configuration.AuthProviderScheme.Saml2 =>
                            context.Mapper.Map<Saml2Settings>(p.Settings),

                        _ => s.Settings
                    };
                    return s;
                })
                .ForAllMembers(x => x.Ignore());
        }
    }
}
