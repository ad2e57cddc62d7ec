/*
 * An OAuth 2 access token result; the class has no members.
 */
namespace AI.Enterprise.Models.OAuth2
{
    public class OAuth2AccessTokenModel
    {
    }
}
