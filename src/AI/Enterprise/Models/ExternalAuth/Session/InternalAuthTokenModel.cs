/*
 * Holds an internal access token and its refresh token.
 */
namespace AI.Enterprise.Models.ExternalAuth.Session;

public class InternalAuthTokenModel
{
    public string AccessToken { get; set; }

    public string RefreshToken { get; set; }
}
