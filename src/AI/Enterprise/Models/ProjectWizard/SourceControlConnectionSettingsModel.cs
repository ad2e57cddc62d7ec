/*
 * Combines the source control connection details supplied here with stored SourceControlSettings.
 * FillNullFields keeps every value already set and fills only the missing ones. The resolved
 * credentials type decides which stored secret, if any, is copied.
 */
using Utilities.Serialization.Json.Attributes;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Source control connection settings: the repository and its credentials, whose secret fields are
/// marked to be left out of JSON traces.
/// </summary>
public class SourceControlConnectionSettingsModel : SourceControlCredentialsModel
{
  [JsonConverter(typeof(StringEnumConverter))]
  public RepositoryType RepositoryType { get; set; }

  public string? RepositoryUrl { get; set; }

  [JsonTraceIgnore]
  public string? AuthenticationToken { get; set; }

  /// <summary>
  /// A null argument leaves the model unchanged. Order matters: the credentials type is resolved
  /// before the secret lines, so a type still at its default takes the stored type and that type
  /// then picks the secret.
  /// </summary>
  public void FillNullFields(SourceControlSettings? sourceSettings)
    {
        if (sourceSettings == null)
        {
            return;
        }
        
        // Enums can't be null, so their default (zero) value counts as unset and is replaced by
        // the stored value.
        RepositoryType = RepositoryType == default ? sourceSettings.RepositoryType : RepositoryType;
        RepositoryUrl ??= sourceSettings.RepositoryUrl;
        SourceControlCredentialsType = SourceControlCredentialsType == default
            ? sourceSettings.SourceControlCredentialsType 
            : SourceControlCredentialsType;
        
        // Login is copied whatever the credentials type.
        Login ??= sourceSettings.User;
        // This parses as (type is one of the two username/password kinds) && (the stored type
        // equals it). For example, a local PersonalUsernameAndPassword with a stored
        // UsernameAndPasswordAuthType copies nothing.
        Password ??= SourceControlCredentialsType is SourceControlCredentialsType.PersonalUsernameAndPassword 
                                                   or SourceControlCredentialsType.UsernameAndPasswordAuthType 
                     && sourceSettings.SourceControlCredentialsType == SourceControlCredentialsType
            ? sourceSettings.Password 
            : null;
        
        // The SSH key is copied whenever the resolved type is SshKeyType, without comparing it to
        // the stored type.
        SshKey ??= SourceControlCredentialsType == SourceControlCredentialsType.SshKeyType ? sourceSettings.SshKey : null;
        // The token is read from the stored Password field, and only when both the local and
        // stored types are PersonalAccessToken.
        AuthenticationToken ??= SourceControlCredentialsType == SourceControlCredentialsType.PersonalAccessToken &&
                                sourceSettings.SourceControlCredentialsType == SourceControlCredentialsType.PersonalAccessToken
            ? sourceSettings.Password
            : null;
    }
}
