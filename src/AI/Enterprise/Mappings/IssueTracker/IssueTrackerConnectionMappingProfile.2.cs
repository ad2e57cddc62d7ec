/*
 * Maps issue-tracker credentials and connection settings between domain objects and their API
 * models with AutoMapper. Credentials use hand-written constructors in both directions. Going out,
 * the runtime subtype decides whether the Basic or the OAuth block is filled. Coming in, the Type
 * value decides which subtype is built, and every string is trimmed. ForAllMembers ignores every
 * member, so the constructed object is the whole result. Connection settings map by member name in
 * both directions.
 */
using AI.Domain.IssueTracker;
using AI.Domain.IssueTracker.Credential;
using AI.Domain.IssueTracker.Credential.OAuth1A;
using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Auth;

namespace AI.Enterprise.Mappings.IssueTracker;

public class IssueTrackerConnectionMappingProfile : AutoMapper.Profile
{
    public IssueTrackerConnectionMappingProfile()
    {
        // Type is always copied. Only the block that matches the runtime subtype is filled, and
        // the other stays unset. A credentials object of any other subtype gives a model that
        // carries only Type.
        CreateMap<Credentials, CredentialsModel>()
            .ConstructUsing((src, _) => {
                // A null source maps to null, not to an empty model.
                if (src == null) {
                    return default;
                }
                
                var result = new CredentialsModel {
                    Type = src.Type,
                };

                if (src is BasicCredentials basicCredentials) {
                    result.Basic = new BasicCredentialsModel {
                        UserName = basicCredentials.UserName,
                        Password = basicCredentials.Password
                    };
                } else if (src is OAuth1ACredentials oAuth1ACredentials) {
                    // Missing AuthData becomes empty strings for all three keys, so an OAuth model
                    // always has a non-null AuthData.
                    result.OAuth = new OAuthCredentialsModel {
                        Token = oAuth1ACredentials.Token,
                        TokenSecret = oAuth1ACredentials.TokenSecret,
                        AuthData = new Oauth1DataModel {
                            PrivateKey = oAuth1ACredentials.AuthData?.PrivateKey ?? string.Empty,
                            PublicKey = oAuth1ACredentials.AuthData?.PublicKey ?? string.Empty,
                            ConsumerKey = oAuth1ACredentials.AuthData?.ConsumerKey ?? string.Empty
                        }
                    };
                }

                return result;
            })
            .ForAllMembers(x => x.Ignore());

        // The subtype follows src.Type, not which block is filled. For example, Type Basic with
        // only OAuth filled gives BasicCredentials with null user name and password. A missing
        // block or field stays null after the null-conditional trims. AuthData is always created
        // for OAuth, even when the model has none.
        CreateMap<CredentialsModel, Credentials>()
            .ConstructUsing((src, _) => {
                if (src == null) {
                    return default;
                }

                switch (src.Type)
                {
                    case IssueTrackerAuthType.Basic:
                        return new BasicCredentials(src.Type)
                        {
                            UserName = src.Basic?.UserName?.Trim(),
                            Password = src.Basic?.Password?.Trim()
                        };
                    case IssueTrackerAuthType.OAuth:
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
                    // Any other auth type maps to null credentials.
                    default:
                        return default;
                }
            })
            .ForAllMembers(x => x.Ignore());
        
        // ReverseMap registers the opposite direction with the same name-based conventions.
        CreateMap<ConnectionSettings, ConnectionSettingsModel>().ReverseMap();
        CreateMap<ConnectionSettings, ConnectionModel>().ReverseMap();
    }
}
