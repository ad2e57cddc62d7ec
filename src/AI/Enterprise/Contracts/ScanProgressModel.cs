/*
 * Reports scan progress as a stage written by enum name, a free-text substage and an integer
 * value.
 */
using AI.Domain.Scan.Enums;
using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Contracts
{
    public class ScanProgressModel
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Stage Stage { get; set; }

        public string SubStage { get; set; }

        public int Value { get; set; }
    }
}
