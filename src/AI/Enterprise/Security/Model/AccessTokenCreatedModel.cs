namespace AI.Enterprise.Security.Model
{
    /// <summary>
    /// Data contract for access token.
    /// </summary>
    public class AccessTokenCreatedModel
    {
        /// <summary>
        /// Access token.
        /// </summary>
        public string Token { get; set; }
    }
}
