/*
 * Wraps one scan error: a polymorphic Error payload together with an id, a scan result id,
 * criticality, level and message. Newtonsoft hands the whole type to ScanErrorModelConverter, so
 * the property attributes take effect only where that converter defers to default handling.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using AI.Enterprise.Models.Serialization.JsonConverters;
using MessagePack;
using Messages.DataContracts.ScanError;
using Messages.Serialization.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Models.Scan.Error
{
    [JsonConverter(typeof(ScanErrorModelConverter))]
    public class ScanErrorModel
    {
        /// <summary>
        /// Built once, at type initialization, from the assembly that declares ErrorBaseModel. It
        /// holds every concrete class deriving from ErrorBaseModel at any depth, keyed by bare
        /// class name, so two such classes sharing a name would make ToDictionary throw.
        /// </summary>
        internal static IReadOnlyDictionary<string, Type> SealedHeirs { get; } = typeof(ErrorBaseModel).Assembly
             .GetTypes()
             .Where(x => x.IsClass && !x.IsAbstract && x.IsSubclassOf(typeof(ErrorBaseModel)))
             .ToDictionary(x => x.Name, x => x);

        /// <summary>
        /// Declared as the base type, so reading it back into the right subclass needs type
        /// information that default deserialization lacks.
        /// </summary>
        [JsonProperty("error")]
        public ErrorBaseModel Error { get; set; }

        [JsonProperty("errorType")]
        public string ErrorType { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("isCritical")]
        public bool IsCritical { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("level")]
        public ErrorLevel Level { get; set; }

        [JsonConverter(typeof(EscapeNullByteConverter))]
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("scanResultId")]
        public Guid ScanResultId { get; set; }
    }
}
