/*
 * Version-control source of a project: repository location and type, branch, submodule flag,
 * collection and project names, and credentials. The constructor sets SourceType to
 * VersionControl. Credentials arrive either as login and password or as an authentication token,
 * depending on the credentials type, and ProjectSettingsModel fills only the form that matches
 * that type.
 */
using System;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts.Model.ProjectWizard
{
    public class ProjectVersionControlSourceModel : ProjectSourceModel
    {
        public ProjectVersionControlSourceModel() => SourceType = SourceType.VersionControl;

        [JsonProperty("scanTargetPath")]
        public string ScanTargetPath { get; set; } = null!;

        [JsonProperty("branchName")]
        public string? BranchName { get; set; }

        /// <summary>
        /// User is written to JSON under the key login.
        /// </summary>
        [JsonProperty("login")]
        public string? User { get; set; }

        [JsonProperty("password")]
        public string? Password { get; set; }

        [JsonProperty("includeSubmodules")]
        public bool IncludeSubmodules { get; set; }

        [JsonProperty("sourceControlCredentialsType"), JsonConverter(typeof(StringEnumConverter))]
        public SourceControlCredentalsType SourceControlCredentalsType { get; set; }

        [JsonProperty("repositoryType"), JsonConverter(typeof(StringEnumConverter))]
        public RepositoryType RepositoryType { get; set; }

        [JsonProperty("projectCollection")]
        public string? ProjectCollection { get; set; }

        [JsonProperty("project")]
        public string? Project { get; set; }

        [JsonProperty("authenticationToken")]
        public string? AuthenticationToken { get; set; }

        /// <summary>
        /// ProjectSettingsModel's mapping from scan settings does not set this.
        /// </summary>
        [JsonProperty("credentialsId")]
        public Guid? CredentialsId { get; set; }
    }
}
