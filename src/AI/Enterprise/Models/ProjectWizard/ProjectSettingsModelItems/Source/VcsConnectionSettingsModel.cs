/*
 * Holds a project's repository connection under camelCase JSON names: address, several kinds of
 * credentials, a submodule switch, credential and repository types, and an optional credentials
 * id. Every secret field carries JsonTraceIgnore, the same attribute used on the mail credentials.
 */
using System;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;

public sealed class VcsConnectionSettingsModel
{
    [JsonProperty("repositoryUrl")]
    public string? RepositoryUrl { get; set; }
    
    /// <summary>
    /// The C# name User maps to the JSON key login, so clients must send login to set it.
    /// </summary>
    [JsonTraceIgnore]
    [JsonProperty("login")]
    public string? User { get; set; }
    
    [JsonTraceIgnore]
    [JsonProperty("password")]
    public string? Password { get; set; }

    [JsonTraceIgnore]
    [JsonProperty("sshKey")]
    public string? SshKey { get; set; }

    [JsonProperty("includeSubmodules")]
    public bool IncludeSubmodules { get; set; }

    /// <summary>
    /// Both enum fields travel as names, not numbers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("sourceControlCredentialsType")]
    public SourceControlCredentialsType SourceControlCredentialsType { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("repositoryType")]
    public RepositoryType RepositoryType { get; set; }

    /// <summary>
    /// A nullable id that points to credentials kept elsewhere, next to the inline login, password,
    /// key and token fields.
    /// </summary>
    [JsonProperty("credentialsId")]
    public Guid? CredentialsId { get; set; }

    [JsonTraceIgnore]
    [JsonProperty("azurePersonalAccessToken")]
    public string? AzurePersonalAccessToken { get; set; }
}
