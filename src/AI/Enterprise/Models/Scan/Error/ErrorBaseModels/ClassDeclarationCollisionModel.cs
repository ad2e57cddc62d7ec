/*
 * Subclass of ErrorBaseModel that reports a type with two declarations, serialized as "type",
 * "firstDeclaration" and "secondDeclaration".
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class ClassDeclarationCollisionModel : ErrorBaseModel
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("firstDeclaration")]
        public string FirstDeclaration { get; set; }

        [JsonProperty("secondDeclaration")]
        public string SecondDeclaration { get; set; }
    }
}
