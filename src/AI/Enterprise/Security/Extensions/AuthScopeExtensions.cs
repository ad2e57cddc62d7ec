using System.Collections.Generic;
using System.Linq;

using AI.Domain.Auth;

namespace AI.Enterprise.Security.Extensions;

/// <summary>
/// Helps to work with <see cref="AuthScope"/>
/// </summary>
public static class AuthScopeExtensions
{
	/// <summary>
	/// Typed as IEnumerable, but LINQ Contains still uses the HashSet lookup.
	/// </summary>
	private static readonly IEnumerable<AuthScope> _allowedScopesForLoginByUserPassword = new HashSet<AuthScope>
	{
		AuthScope.Application,
		AuthScope.Desktop,
	};

	/// <summary>
	/// Must hold the same scopes as the keys of _refreshToAccessToken, or IsRefreshScope and the
	/// access-scope lookup disagree.
	/// </summary>
	private static readonly IEnumerable<AuthScope> _refreshScopes = new HashSet<AuthScope>
	{
		AuthScope.RefreshApplication,
		AuthScope.RefreshApplicationLongExpire,
		AuthScope.RefreshDesktop,
		AuthScope.RefreshDesktopLongExpire,
	};

	/// <summary>
	/// Inverse of GetRefreshAuthScope: each refresh scope maps back to the scope that produced it.
	/// For example, Desktop gives RefreshDesktopLongExpire, which gives Desktop again. Keep both in
	/// step.
	/// </summary>
	private static readonly Dictionary<AuthScope, AuthScope> _refreshToAccessToken = new Dictionary<AuthScope, AuthScope>
	{
		{ AuthScope.RefreshApplication, AuthScope.Application },
		{ AuthScope.RefreshApplicationLongExpire, AuthScope.Application },
		{ AuthScope.RefreshDesktop, AuthScope.CheckAccessByAccessToken },
		{ AuthScope.RefreshDesktopLongExpire, AuthScope.Desktop },
	};

	/// <summary>
	/// Internal may check user permissions, yet it is absent from the login-by-password set.
	/// </summary>
	private static readonly IEnumerable<AuthScope> _scopesToCheckUsersPermissions = new HashSet<AuthScope>
	{
		AuthScope.Application,
		AuthScope.Internal,
		AuthScope.Desktop,
	};

	/// <summary>
	/// Check if <paramref name="scope"/> is <see cref="AuthScope.CheckAccessByAccessToken"/>.
	/// <see cref="AuthScope.CheckAccessByAccessToken"/> is used when we need to perform
	/// authentication inside a controller rather than via custom auth server <see cref="AuthScope.Application"/>.
	/// </summary>
	/// <param name="scope"><see cref="AuthScope"/></param>
	public static bool IsAccessToken(this AuthScope scope)
	{
		return scope == AuthScope.CheckAccessByAccessToken;
	}

	/// <summary>
	/// Check if <paramref name="scope"/> is is one of <see cref="_scopesToCheckUsersPermissions"/>,
	/// which allowed to check access by users permissions
	/// </summary>
	/// <param name="scope">JWT token scope <see cref="AuthScope"/></param>
	public static bool AllowedToCheckUserPermissions(this AuthScope scope)
	{
		return _scopesToCheckUsersPermissions.Contains(scope);
	}

	/// <summary>
	/// Check if <paramref name="scope"/> is <see cref="AuthScope.Internal"/>
	/// </summary>
	/// <param name="scope">JWT token scope <see cref="AuthScope"/></param>
	public static bool IsInternal(this AuthScope scope)
	{
		return scope == AuthScope.Internal;
	}

	/// <summary>
	/// Get refresh token scope by <paramref name="scope"/>
	/// </summary>
	/// <param name="scope"><see cref="AuthScope"/></param>
	/// <param name="isLongRefresh">
	/// When <paramref name="isLongRefresh"/> is false - return <see cref="AuthScope.RefreshApplication"/>
	/// <para/>
	/// When <paramref name="isLongRefresh"/> is true - return <see cref="AuthScope.RefreshApplicationLongExpire"/>
	/// </param>
	/// <returns><see cref="AuthScope"/></returns>
	public static AuthScope GetRefreshAuthScope(this AuthScope scope, bool isLongRefresh = false)
	{
		// isLongRefresh matters only for Application. Desktop always gets the long refresh scope,
		// and any scope without a case (Internal, refresh scopes, None) gives None.
		switch (scope)
		{
			case AuthScope.Application:
				return isLongRefresh
					? AuthScope.RefreshApplicationLongExpire
					: AuthScope.RefreshApplication;

			case AuthScope.CheckAccessByAccessToken:
				return AuthScope.RefreshDesktop;

			case AuthScope.Desktop:
				return AuthScope.RefreshDesktopLongExpire;

			default:
				return AuthScope.None;
		}
	}

	public static AuthScope GetAccessTokenScopeTypeByRefreshScope(this AuthScope refreshScope)
	{
		// Any scope that is not a refresh scope, including None, gives None rather than throwing.
		return _refreshToAccessToken.GetValueOrDefault(refreshScope, AuthScope.None);
	}

	/// <summary>
	/// Check if <paramref name="scope"/> is allowed for login use <c>login</c>
	/// and <c>password</c> (not in <see cref="AuthScope.Internal"/> scope for example).
	/// </summary>
	/// <param name="scope"><see cref="AuthScope"/></param>
	public static bool IsAllowedForLoginByUserPassword(this AuthScope scope)
	{
		return _allowedScopesForLoginByUserPassword.Contains(scope);
	}

	/// <summary>
	/// Check if <paramref name="scope"/> is one of refresh scopes
	/// (<see cref="AuthScope.RefreshApplication"/>, <see cref="AuthScope.RefreshApplicationLongExpire"/>,
	/// <see cref="AuthScope.RefreshDesktop"/> or <see cref="AuthScope.RefreshDesktopLongExpire"/>).
	/// </summary>
	/// <param name="scope"><see cref="AuthScope"/></param>
	public static bool IsRefreshScope(this AuthScope scope)
	{
		return _refreshScopes.Contains(scope);
	}
}
