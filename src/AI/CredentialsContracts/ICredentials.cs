namespace AI.CredentialsContracts
{
    /// <summary>
    /// Marks the kinds of credentials (basic, token, SSH, certificate, cookie, OAuth 1.0a) that the
    /// credentials clients store as JSON.
    /// </summary>
    public interface ICredentials
    {
    }
}
