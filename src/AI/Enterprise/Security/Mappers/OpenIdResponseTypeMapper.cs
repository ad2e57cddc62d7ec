/*
 * Converts OpenID Connect response_type strings to OpenIdResponseType and back, with one case for
 * each of the eight listed combinations. A match must be exact: the parts have to appear in the
 * order shown and be separated by single spaces.
 */
using AI.Enterprise.Security.Settings;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Security.Mappers
{
	public static class OpenIdResponseTypeMapper
	{
		public static OpenIdResponseType MapResponseType(string responseType)
		{
			switch (responseType)
			{
				case "code":
					return OpenIdResponseType.Code;

				case "code id_token":
					return OpenIdResponseType.CodeIdToken;

				case "code id_token token":
					return OpenIdResponseType.CodeIdTokenToken;

				case "code token":
					return OpenIdResponseType.CodeToken;

				case "id_token":
					return OpenIdResponseType.IdToken;

				case "id_token token":
					return OpenIdResponseType.IdTokenToken;

				case "none":
					return OpenIdResponseType.None;

				case "token":
					return OpenIdResponseType.Token;

				// Anything else is treated as Code, including null, a misspelling, or the same
				// parts in another order such as "id_token code".
				default:
					return OpenIdResponseType.Code;
			}
		}

		public static string MapResponseType(OpenIdResponseType responseType)
		{
			switch (responseType)
			{
				case OpenIdResponseType.Code:
					return "code";

				case OpenIdResponseType.CodeIdToken:
					return "code id_token";

				case OpenIdResponseType.CodeIdTokenToken:
					return "code id_token token";

				case OpenIdResponseType.CodeToken:
					return "code token";

				case OpenIdResponseType.IdToken:
					return "id_token";

				case OpenIdResponseType.IdTokenToken:
					return "id_token token";

				case OpenIdResponseType.None:
					return "none";

				case OpenIdResponseType.Token:
					return "token";

				// Enum values outside the eight named cases give "code", matching the fallback of
				// the string direction.
				default:
					return "code";
			}
		}
	}
}
