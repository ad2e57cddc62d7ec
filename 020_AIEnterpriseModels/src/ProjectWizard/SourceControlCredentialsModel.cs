using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.ProjectWizard;

/// <summary>
/// Repository credentials. Secret fields carry JsonTraceIgnore, and the credentials type is written
/// to JSON as its enum name.
/// </summary>
public class SourceControlCredentialsModel
{
    [JsonConverter(typeof(StringEnumConverter))]
    public SourceControlCredentialsType SourceControlCredentialsType { get; init; }
    
    [JsonTraceIgnore]
    public string? Login { get; init; }
    
    [JsonTraceIgnore]
    public string? Password { get; init; }
    
    [JsonTraceIgnore]
    public string? SshKey { get; init; }
    
    [JsonTraceIgnore]
    public string? AzurePersonalAccessToken { get; init; }
}
