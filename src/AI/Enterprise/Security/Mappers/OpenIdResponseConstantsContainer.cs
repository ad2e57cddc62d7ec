/*
 * Translates OpenID Connect response modes and response types between the enums used in settings
 * and the lowercase protocol strings. Each direction has its own dictionary, so the string-to-enum
 * and enum-to-string tables must be kept in step by hand when a value is added. Unknown input does
 * not throw: modes fall back to query and types fall back to code.
 */
using AI.Enterprise.Security.Settings;
using System.Collections.Generic;
using AI.Domain.ExternalAuth.Enums;

#pragma warning disable CS1591

namespace AI.Enterprise.Security.Mappers
{
    /// <summary>
    /// Defines constants for response type and response mode.
    /// </summary>
    public static class OpenIdResponseConstantsContainer
    {
        /// <summary>
        /// An enum value missing from the table, such as one cast from an unlisted number, yields
        /// "query".
        /// </summary>
        public static string MapResponseMode(OpenIdResponseMode responseMode)
        {
            return ResponseModeToString.TryGetValue(responseMode, out string value) ?
                value :
                ResponseModeToString[OpenIdResponseMode.Query];
        }

        /// <summary>
        /// Lookup is exact and case-sensitive, so "Form_Post" or " form_post" maps to Query; a null
        /// string makes TryGetValue throw instead of falling back.
        /// </summary>
        public static OpenIdResponseMode MapResponseMode(string responseMode)
        {
            return ResponseModeToEnum.TryGetValue(responseMode, out OpenIdResponseMode value) ?
                value :
                OpenIdResponseMode.Query;
        }

        /// <summary>
        /// Words must appear in the listed order: "id_token code" is not a key and maps to Code.
        /// </summary>
        public static OpenIdResponseType MapResponseType(string responseType)
        {
            return ResponseTypeToEnum.TryGetValue(responseType, out OpenIdResponseType value) ?
                value :
                OpenIdResponseType.Code;
        }

        /// <summary>
        /// An unlisted enum value yields "code".
        /// </summary>
        public static string MapResponseType(OpenIdResponseType responseType)
        {
            return ResponseTypeToString.TryGetValue(responseType, out string value) ?
                value :
                ResponseTypeToString[OpenIdResponseType.Code];
        }

        /// <summary>
        /// These tables sit below the methods, but as static readonly fields they are initialized
        /// before any method reads them, so their place in the file does not matter.
        /// </summary>
        private static readonly Dictionary<string, OpenIdResponseMode> ResponseModeToEnum =
            new Dictionary<string, OpenIdResponseMode>
            {
                { "query", OpenIdResponseMode.Query },
                { "form_post", OpenIdResponseMode.FormPost },
                { "fragment", OpenIdResponseMode.Fragment },
            };

        private static readonly Dictionary<OpenIdResponseMode, string> ResponseModeToString =
            new Dictionary<OpenIdResponseMode, string>
            {
                { OpenIdResponseMode.Query, "query" },
                { OpenIdResponseMode.FormPost, "form_post" },
                { OpenIdResponseMode.Fragment, "fragment" }
            };

        /// <summary>
        /// Each space-separated combination is one key in one fixed word order.
        /// </summary>
        private static readonly Dictionary<string, OpenIdResponseType> ResponseTypeToEnum =
            new Dictionary<string, OpenIdResponseType>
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

        private static readonly Dictionary<OpenIdResponseType, string> ResponseTypeToString =
            new Dictionary<OpenIdResponseType, string>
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

    }
}
