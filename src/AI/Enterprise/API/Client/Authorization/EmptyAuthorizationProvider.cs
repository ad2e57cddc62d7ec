using AI.Enterprise.API.Client.Authorization.Abstract;

namespace AI.Enterprise.API.Client.Authorization;

/// <summary>
/// Default auth provider. No authorization scheme is used
/// </summary>
public sealed class EmptyAuthorizationProvider : BaseAuthorizationProvider
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="apiUri"></param>
    public EmptyAuthorizationProvider(string apiUri) : base(apiUri)
    {
    }
}
