/*
 * Converts OpenID Connect response_mode strings to OpenIdResponseMode and back.
 */
using AI.Enterprise.Security.Settings;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Security.Mappers
{
	public static class OpenIdResponseModeMapper
	{
		public static OpenIdResponseMode MapResponseMode(string responseMode)
		{
			switch (responseMode)
			{
				case "query":
					return OpenIdResponseMode.Query;

				case "form_post":
					return OpenIdResponseMode.FormPost;

				case "fragment":
					return OpenIdResponseMode.Fragment;

				// The string switch is exact and case-sensitive, so null, unknown or differently
				// cased input such as "FORM_POST" becomes Query.
				default:
					return OpenIdResponseMode.Query;
			}
		}

		public static string MapResponseMode(OpenIdResponseMode responseMode)
		{
			switch (responseMode)
			{
				case OpenIdResponseMode.Query:
					return "query";

				case OpenIdResponseMode.FormPost:
					return "form_post";

				case OpenIdResponseMode.Fragment:
					return "fragment";

				// Undefined enum values also give "query", so both directions share the same
				// fallback.
				default:
					return "query";
			}
		}
	}
}
