namespace AI.Enterprise.Security.Contracts
{
    /// <summary>
    /// The tokens of a sign-in session (internal or from an external provider).
    /// </summary>
    public interface IAuthToken
    {
    }
}
