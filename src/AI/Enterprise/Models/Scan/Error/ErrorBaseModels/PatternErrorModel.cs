/*
 * Scan error payload giving an integer line and column; keys missing from the JSON leave them at
 * zero.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class PatternErrorModel : ErrorBaseModel
{
    [JsonProperty("line")]
    public int Line { get; set; }

    [JsonProperty("column")]
    public int Column { get; set; }
}
