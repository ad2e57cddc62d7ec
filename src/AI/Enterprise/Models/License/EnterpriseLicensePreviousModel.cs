/*
 * Holds a license record for both Json.NET and MessagePack. Each property has a fixed camelCase
 * JSON name and a MessagePack string key taken from the property name, so renaming a property
 * changes the MessagePack key but not the JSON name.
 */
using AI.Domain.ScanSettings.Enums;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MessagePack;

namespace AI.Enterprise.Models.License
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    public class EnterpriseLicensePreviousModel
    {
        [JsonProperty("licenseNumber")]
        [Key(nameof(LicenseNumber))]
        public int LicenseNumber { get; set; }

        [JsonProperty("key")]
        [Key(nameof(Key))]
        public string Key { get; set; }

        [JsonProperty("client")]
        [Key(nameof(Client))]
        public string Client { get; set; }

        [JsonProperty("currentDate")]
        [Key(nameof(CurrentDate))]
        public DateTime CurrentDate { get; set; }

        [JsonProperty("endDate")]
        [Key(nameof(EndDate))]
        public DateTime EndDate { get; set; }

        [JsonProperty("limitProjects")]
        [Key(nameof(LimitProjects))]
        public int LimitProjects { get; set; }

        [JsonProperty("maxAgents")]
        [Key(nameof(MaxAgents))]
        public int MaxAgents { get; set; }

        /// <summary>
        /// Each array element is written as its enum member name rather than as its number.
        /// </summary>
        [JsonProperty("languages", ItemConverterType = typeof(StringEnumConverter))]
        [Key(nameof(Languages))]
        public ProgrammingLanguageGroup[] Languages { get; set; }

        /// <summary>
        /// Stored as given, since nothing in this class computes it from the dates.
        /// </summary>
        [JsonProperty("isValid")]
        [Key(nameof(IsValid))]
        public bool IsValid { get; set; }
    }
}
