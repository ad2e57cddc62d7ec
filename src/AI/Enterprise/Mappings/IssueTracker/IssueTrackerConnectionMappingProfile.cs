/*
 * Converts issue-tracker credentials and connection settings in both directions between domain
 * objects and API models. Credentials are polymorphic: the domain side uses a subclass per auth
 * kind, while the model side is one object carrying Type plus an optional Basic or OAuth section.
 * Each credentials map builds the whole result inside ConstructUsing and then ignores every
 * member, so AutoMapper's own member matching cannot overwrite what was built. Connection settings
 * map by name in both directions.
 */
using AI.Domain.IssueTracker;
using AI.Domain.IssueTracker.Credential;
using AI.Domain.IssueTracker.Credential.OAuth1A;
using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Auth;
using AutoMapper;

namespace AI.Enterprise.Mappings.IssueTracker
{
    public class IssueTrackerConnectionMappingProfile : Profile
    {
        public IssueTrackerConnectionMappingProfile()
        {
            // The runtime subclass of the source picks which model section is filled; any other
            // subclass yields a model carrying only Type.
            CreateMap<Credentials, CredentialsModel>()
                .ConstructUsing((src, _) =>
                {
                    if (src is null)
                        return null!;

                    var model = new CredentialsModel
                    {
                        Type = src.Type
                    };

                    if (src is BasicCredentials basic)
                    {
                        model.Basic = new BasicCredentialsModel
                        {
                            UserName = basic.UserName,
                            Password = basic.Password
                        };
                    }
                    else if (src is OAuth1ACredentials oauth)
                    {
                        model.OAuth = new OAuthCredentialsModel
                        {
                            Token = oauth.Token,
                            TokenSecret = oauth.TokenSecret,
                            AuthData = new Oauth1DataModel
                            {
                                PrivateKey = oauth.AuthData?.PrivateKey ??string.Empty,
                                PublicKey = oauth.AuthData?.PublicKey ?? string.Empty,
                                ConsumerKey = oauth.AuthData?.ConsumerKey ?? string.Empty
                            }
                        };
                    }

                    return model;
                })
                .ForAllMembers(x => x.Ignore());

            // Only Type picks the domain subclass, so a section that does not match Type is
            // dropped. Strings are trimmed, a missing section leaves null fields, and an
            // unrecognised Type maps to null.
            CreateMap<CredentialsModel, Credentials>()
                .ConstructUsing((src, _) =>
                {
                    if (src is null)
                        return null!;

                    switch (src.Type)
                    {
                        case IssueTrackerAuthType.Basic:
                            return new BasicCredentials(src.Type)
                            {
                                UserName = src.Basic?.UserName?.Trim(),
                                Password = src.Basic?.Password?.Trim()
                            };
                        case IssueTrackerAuthType.OAuth1A:
                            // AuthData is always created here, even when the OAuth section is
                            // absent; its keys are then null, unlike the empty strings produced in
                            // the other direction.
                            return new OAuth1ACredentials(src.Type)
                            {
                                Token = src.OAuth?.Token?.Trim(),
                                TokenSecret = src.OAuth?.TokenSecret?.Trim(),
                                AuthData = new AuthData
                                {
                                    PrivateKey = src.OAuth?.AuthData?.PrivateKey?.Trim(),
                                    PublicKey = src.OAuth?.AuthData?.PublicKey?.Trim(),
                                    ConsumerKey = src.OAuth?.AuthData?.ConsumerKey?.Trim()
                                }
                            };
                        default:
                            return null;
                    }
                })
                .ForAllMembers(x => x.Ignore());

            // These use plain name-based member mapping with ReverseMap, so they need matching
            // property names on both sides.
            CreateMap<ConnectionSettings, ConnectionSettingsModel>()
                .ReverseMap();

            CreateMap<ConnectionSettings, ConnectionModel>()
                .ReverseMap();
        }
    }
}
