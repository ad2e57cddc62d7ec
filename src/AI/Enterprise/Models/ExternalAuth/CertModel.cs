/*
 * Named certificate whose byte content is excluded from JSON.
 */
using Newtonsoft.Json;



namespace AI.Enterprise.Models.ExternalAuth
{
    public sealed class CertModel
    {
        public string Name { get; set; }

        [JsonIgnore]
        public byte[] Content { get; set; }
    }
}
