namespace AI.Enterprise.Security.Settings
{
    /// <summary>
    /// Data contract for authentication provider settings.
    /// </summary>
    public class AuthProviderSettings
    { }
}
