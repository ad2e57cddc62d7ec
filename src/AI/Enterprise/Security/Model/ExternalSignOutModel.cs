namespace AI.Enterprise.Security.Model
{
    /// <summary>
    /// Sign-out needs the token to find the session and where to redirect after.
    /// </summary>
    public class ExternalSignOutModel
    {
        /// <summary>
        /// Authentication token.
        /// </summary>
        public string AuthToken { get; set; }

        /// <summary>
        /// Url of the page to return to after sign-out.
        /// </summary>
        public string ReturnUrl { get; set; }
    }
}
