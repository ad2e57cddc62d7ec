#pragma warning disable CS1591

namespace AI.Enterprise.Security.Contracts
{
    /// <summary>
    /// This class contains OpenId's authenication tokens.
    /// </summary>
    public class OpenIdAuthToken
        : IAuthToken
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public string IdToken { get; set; }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        public string RefreshToken { get; set; }
    }
}
