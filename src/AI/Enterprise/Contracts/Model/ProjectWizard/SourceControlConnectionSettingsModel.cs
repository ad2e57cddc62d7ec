/*
 * Connection settings for a repository: the repository and credential types written as enum names,
 * the URL, and credentials given either as login and password or as a token. No property carries
 * an explicit JSON name.
 */
using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class SourceControlConnectionSettingsModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public RepositoryType RepositoryType { get; set; }

        public string RepositoryUrl { get; set; } = null!;
        
        [JsonConverter(typeof(StringEnumConverter))]
        public SourceControlCredentalsType SourceControlCredentialsType { get; set; }

        public string? Login { get; set; }

        public string? Password { get; set; }

        public string? AuthenticationToken { get; set; }
    }
}
