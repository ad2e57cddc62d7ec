/*
 * Scan error payload marked Obsolete, so any use of the type is flagged at build time. It carries
 * a read-only collection of compilation error strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

[System.Obsolete("not used in current version")]
public class YaraCompilationErrorModel : ErrorBaseModel
{
    [JsonProperty("compilationErrors")]
    public IReadOnlyCollection<string> CompilationErrors { get; set; }
}
