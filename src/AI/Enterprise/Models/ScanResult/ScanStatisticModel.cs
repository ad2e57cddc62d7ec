/*
 * Holds scan statistics: issue counts by severity and in total, file and URL coverage, duration
 * and policy state, serialized by Newtonsoft and MessagePack under the same names.
 * MessagePackObject(false) means every member needs a Key attribute. The string keys make
 * MessagePack write a map, so renaming a key breaks payloads already stored or in transit.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using Utilities.Serialization.Json.Attributes;
using Utilities.Serialization.Json.Converters;

namespace AI.Enterprise.Models.ScanResult
{
    [MessagePackObject(false)]
    public class ScanStatisticModel
    {
        [JsonProperty("high")]
        [Key("high")]
        public int High { get; set; }

        [JsonProperty("medium")]
        [Key("medium")]
        public int Medium { get; set; }

        [JsonProperty("low")]
        [Key("low")]
        public int Low { get; set; }

        [JsonProperty("potential")]
        [Key("potential")]
        public int Potential { get; set; }

        [JsonProperty("total")]
        [Key("total")]
        public int Total { get; set; }

        [JsonProperty("filesTotal")]
        [Key("filesTotal")]
        public int FilesTotal { get; set; }

        [JsonProperty("filesScanned")]
        [Key("filesScanned")]
        public int FilesScanned { get; set; }

        [JsonProperty("urlsScanned")]
        [Key("urlsScanned")]
        public int UrlsScanned { get; set; }

        [JsonProperty("urlsTotal")]
        [Key("urlsTotal")]
        public int UrlsTotal { get; set; }

        /// <summary>
        /// TimeSpanConverter applies to JSON only; the attribute has no effect on MessagePack,
        /// which uses its own TimeSpan handling.
        /// </summary>
        [JsonProperty("scanDuration")]
        [Key("scanDuration")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan ScanDuration { get; set; }

        /// <summary>
        /// Nullable; StringEnumConverter writes null as JSON null and any value by its enum name.
        /// </summary>
        [JsonProperty("policyState")]
        [Key("policyState")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PolicyState? PolicyState { get; set; }
    }
}
