/*
 * OpenID response types; combined members name the parts sent together in response_type.
 */
namespace AI.Domain.ExternalAuth.Enums
{
    public enum OpenIdResponseType
    {
        None,
        Code,
        IdToken,
        Token,
        CodeIdToken,
        CodeToken,
        IdTokenToken,
        CodeIdTokenToken
    }
}
