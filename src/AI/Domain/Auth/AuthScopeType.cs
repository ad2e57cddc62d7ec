/*
 * Byte-backed scope kinds; no member uses the values 1, 2 or 9.
 */
namespace AI.Domain.Auth;

public enum AuthScopeType : byte
{
	None = 0,

	//... reserved
	Internal = 3,
	Web = 4,
	WebRefresh = 5,
	WebLongRefresh = 6,
	AccessToken = 7,
	AccessTokenRefresh = 8,
	Plugin = 10,
	PluginRefresh = 11
}
