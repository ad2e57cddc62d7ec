/*
 * Carries an access token and a refresh token as plain strings.
 */
namespace AI.Enterprise.Security.Contracts
{
    public class InternalAuthToken
        : IAuthToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
