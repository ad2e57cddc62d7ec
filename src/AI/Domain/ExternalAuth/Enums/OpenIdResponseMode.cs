/*
 * How an OpenID provider returns its response: query string, form post or URL fragment.
 */
namespace AI.Domain.ExternalAuth.Enums
{
    public enum OpenIdResponseMode
    {
        Query,
        FormPost,
        Fragment
    }
}
