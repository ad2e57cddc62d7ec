/*
 * Scan error payload holding one integer exit code, which is zero when absent.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class ScanAgentErrorModel : ErrorBaseModel
{
    [JsonProperty("exitCode")]
    public int ExitCode { get; set; }
}
