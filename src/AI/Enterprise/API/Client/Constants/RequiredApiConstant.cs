namespace AI.Enterprise.API.Client.Constants {
    /// <summary>
    /// Constant required for API client.
    /// </summary>
    public static class RequiredApiConstant {
        /// <summary>
        /// Correct API version to use.
        /// </summary>
        public const int ApiVersion = 1;
    }
}
