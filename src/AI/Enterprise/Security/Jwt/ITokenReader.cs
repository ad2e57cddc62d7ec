using AI.Domain.Auth;

namespace AI.Enterprise.Security.Jwt;

/// <summary>
/// Reads claims from a JWT without checking its signature or lifetime.
/// </summary>
public interface ITokenReader
{
	Guid GetSubject(string token);

	AuthScope GetAuthScope(string token);
}
