/*
 * Subclass of ErrorBaseModel that carries the affected project name under the JSON key
 * "projectName".
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class CanNotCreateProjectErrorModel : ErrorBaseModel
    {
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }
    }
}
