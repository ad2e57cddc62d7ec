namespace AI.Enterprise.Configuration
{
    /// <summary>
    /// OpenID Connect settings of an auth provider as the configuration holds them: the response
    /// mode and type as their protocol names ("form_post", "code id_token").
    /// </summary>
    public class OpenIdSettings : AuthProviderSettings
    {
        public string Authority { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string ResponseMode { get; set; }
        public string ResponseType { get; set; }
        public bool ExternalLogout { get; set; }
    }
}
