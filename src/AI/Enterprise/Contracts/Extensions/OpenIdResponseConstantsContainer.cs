/*
 * Converts OpenID response modes and response types between their protocol strings and enum values
 * through paired lookup tables. Unknown input falls back to Query/"query" for modes and to
 * Code/"code" for types, so these methods never return an unmapped value.
 */
using System.Collections.Generic;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Contracts.Extensions
{
    public static class OpenIdResponseConstantsContainer
    {
        /// <summary>
        /// The string keys use the default ordinal, case-sensitive comparer. "Query" or "FORM_POST"
        /// therefore miss and fall back to Query.
        /// </summary>
        private static readonly Dictionary<string, OpenIdResponseMode> _responseModeToEnum = new Dictionary<string, OpenIdResponseMode>
        {
            { "query", OpenIdResponseMode.Query },
            { "form_post", OpenIdResponseMode.FormPost },
            { "fragment", OpenIdResponseMode.Fragment }
        };

        private static readonly Dictionary<OpenIdResponseMode, string> _responseModeToString = new Dictionary<OpenIdResponseMode, string>
        {
            { OpenIdResponseMode.Query, "query"},
            { OpenIdResponseMode.FormPost, "form_post" },
            { OpenIdResponseMode.Fragment, "fragment" }
        };

        /// <summary>
        /// Multi-part types are space-separated in this fixed order. "id_token code" is not a key
        /// and maps to Code.
        /// </summary>
        private static readonly Dictionary<string, OpenIdResponseType> _responseTypeToEnum = new Dictionary<string, OpenIdResponseType>
        {
            { "code", OpenIdResponseType.Code },
            { "code id_token", OpenIdResponseType.CodeIdToken },
            { "code id_token token", OpenIdResponseType.CodeIdTokenToken },
            { "code token", OpenIdResponseType.CodeToken },
            { "id_token", OpenIdResponseType.IdToken },
            { "id_token token", OpenIdResponseType.IdTokenToken },
            { "none", OpenIdResponseType.None },
            { "token", OpenIdResponseType.Token },
        };

        private static readonly Dictionary<OpenIdResponseType, string> _responseTypeToString = new Dictionary<OpenIdResponseType, string>
        {
            { OpenIdResponseType.Code, "code" },
            { OpenIdResponseType.CodeIdToken, "code id_token" },
            { OpenIdResponseType.CodeIdTokenToken, "code id_token token" },
            { OpenIdResponseType.CodeToken, "code token" },
            { OpenIdResponseType.IdToken, "id_token" },
            { OpenIdResponseType.IdTokenToken, "id_token token" },
            { OpenIdResponseType.None, "none" },
            { OpenIdResponseType.Token, "token" }
        };

        public static string MapResponseMode(OpenIdResponseMode responseMode)
        {
            // An enum value outside the table, such as one cast from an undefined integer, returns
            // "query".
            if (_responseModeToString.TryGetValue(responseMode, out var resultMode))
            {
                return resultMode;
            }
            else
            {
                return "query";
            }
        }

        public static OpenIdResponseMode MapResponseMode(string responseMode)
        {
            // A null responseMode makes Dictionary.TryGetValue throw ArgumentNullException rather
            // than fall back.
            if (_responseModeToEnum.TryGetValue(responseMode, out var resultMode))
            {
                return resultMode;
            }

            return OpenIdResponseMode.Query;
        }

        public static OpenIdResponseType MapResponseType(string responseType)
        {
            // As with modes, lookup is exact and case-sensitive, and a null argument throws. For
            // example, "code token" maps to CodeToken, while "Code" falls back to Code only
            // through the default.
            if (_responseTypeToEnum.TryGetValue(responseType, out var resultType))
            {
                return resultType;
            }

            return OpenIdResponseType.Code;
        }

        public static string MapResponseType(OpenIdResponseType responseType)
        {
            // Enum values outside the table map to "code".
            if (_responseTypeToString.TryGetValue(responseType, out var resultType))
            {
                return resultType;
            }
            else
            {
                return "code";
            }
        }
    }
}
