using Utilities.Serialization.Json.Attributes;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems.Source;

/// <summary>
/// Version control source settings; login, password, SSH key and token are left out of JSON traces.
/// </summary>
public class ProjectVersionControlSourceModel
{
  /// <summary>
  ///   Project source control path
  /// </summary>
  [JsonProperty("scanTargetPath")]
  public string? ScanTargetPath { get; set; }

  /// <summary>
  ///   Branch name
  /// </summary>
  [JsonProperty("branchName")]
  public string? BranchName { get; set; }

  /// <summary>
  ///   User name
  /// </summary>
  [JsonProperty("login")]
  [JsonTraceIgnore]
  public string? User { get; set; }

  /// <summary>
  ///   Password
  /// </summary>
  [JsonProperty("password")]
  [JsonTraceIgnore]
  public string? Password { get; set; }

  /// <summary>
  ///   Ssh key
  /// </summary>
  [JsonProperty("sshKey")]
  [JsonTraceIgnore]
  public string? SshKey { get; set; }

  /// <summary>
  ///   Include submodules
  /// </summary>
  [JsonProperty("includeSubmodules")]
  public bool IncludeSubmodules { get; set; }

  /// <summary>
  ///   Source control credentials type (e.g. username/password, ssh key)
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  [JsonProperty("sourceControlCredentialsType")]
  public SourceControlCredentialsType SourceControlCredentialsType { get; set; }

  /// <summary>
  ///   Repository type
  /// </summary>
  [JsonConverter(typeof(StringEnumConverter))]
  [JsonProperty("repositoryType")]
  public RepositoryType RepositoryType { get; set; }

  /// <summary>
  ///   Azure/TFS project collection
  /// </summary>
  [JsonProperty("projectCollection")]
  public string? ProjectCollection { get; set; }

  /// <summary>
  ///   Azure/TFS project name
  /// </summary>
  [JsonProperty("project")]
  public string? Project { get; set; }

  /// <summary>
  ///   Authentication token
  /// </summary>
  [JsonProperty("authenticationToken")]
  [JsonTraceIgnore]
  public string? AuthenticationToken { get; set; }

  /// <summary>
  /// Id of credentials
  /// </summary>
  [JsonProperty("credentialsId")]
  public Guid? CredentialsId { get; set; }
}
