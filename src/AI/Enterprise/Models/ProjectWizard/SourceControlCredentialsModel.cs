/*
 * Holds repository credentials with the credential type written as its enum name; login, password,
 * SSH key and Azure token are all marked JsonTraceIgnore.
 */
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Serialization.Json.Attributes;

namespace AI.Enterprise.Models.ProjectWizard;

public class SourceControlCredentialsModel
{
    [JsonConverter(typeof(StringEnumConverter))]
    public SourceControlCredentialsType SourceControlCredentialsType { get; set; }
    
    [JsonTraceIgnore]
    public string? Login { get; set; }
    
    [JsonTraceIgnore]
    public string? Password { get; set; }
    
    [JsonTraceIgnore]
    public string? SshKey { get; set; }
    
    [JsonTraceIgnore]
    public string? AzurePersonalAccessToken { get; set; }
}
