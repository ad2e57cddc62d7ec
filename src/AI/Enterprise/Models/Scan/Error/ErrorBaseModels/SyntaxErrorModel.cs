/*
 * Scan error payload giving an integer line and column plus actual and expected value strings.
 * Numeric keys missing from the JSON stay zero.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class SyntaxErrorModel : ErrorBaseModel
{
    [JsonProperty("line")]
    public int Line { get; set; }

    [JsonProperty("column")]
    public int Column { get; set; }

    [JsonProperty("actualValue")]
    public string ActualValue { get; set; }

    [JsonProperty("expectedValue")]
    public string ExpectedValue { get; set; }
}
