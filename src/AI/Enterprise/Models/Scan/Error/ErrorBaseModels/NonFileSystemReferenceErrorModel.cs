/*
 * Scan error payload holding a project name and a schema, both as plain strings.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class NonFileSystemReferenceErrorModel : ErrorBaseModel
{
    [JsonProperty("projectName")]
    public string ProjectName { get; set; }

    [JsonProperty("schema")]
    public string Schema { get; set; }
}
