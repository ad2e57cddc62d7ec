namespace AI.Enterprise.Security.Contracts
{
    /// <summary>
    /// A sign-in session through an external provider.
    /// </summary>
    public interface IAuthSession
    {
    }
}
