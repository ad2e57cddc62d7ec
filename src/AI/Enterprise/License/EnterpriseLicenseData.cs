/*
 * License details exchanged as JSON and MessagePack: key, circuit, current, start and end dates,
 * project limit, allowed languages, flags for black-box scanning and validity, and a license
 * number.
 */
using MessagePack;
using Messages.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.License
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    [MessagePackObject]
    public class EnterpriseLicenseData
    {
        #region Properties
        /// <summary>
        /// JSON uses camelCase names while MessagePack uses string keys equal to the property
        /// names, so the object travels as a map and both names must stay in step with readers.
        /// </summary>
        [JsonProperty("key")]
        [Key(nameof(Key))]
        public string Key { get; set; }

        [JsonProperty("circuit")]
        [Key(nameof(Circuit))]
        public string Circuit { get; set; }

        [JsonProperty("currentDate")]
        [Key(nameof(CurrentDate))]
        public DateTime CurrentDate { get; set; }

        [JsonProperty("startDate")]
        [Key(nameof(StartDate))]
        public DateTime StartDate { get; set; }

        [JsonProperty("endDate")]
        [Key(nameof(EndDate))]
        public DateTime EndDate { get; set; }

        [JsonProperty("limitProjects")]
        [Key(nameof(LimitProjects))]
        public int LimitProjects { get; set; }

        /// <summary>
        /// Each array element is written in JSON as the enum member name rather than its number.
        /// </summary>
        [Key(nameof(Languages))]
        [JsonProperty("languages", ItemConverterType = typeof(StringEnumConverter))]
        public ProgrammingLanguage[] Languages { get; set; }

        [JsonProperty("isBlackBoxDisabled")]
        [Key(nameof(IsBlackBoxDisabled))]
        public bool IsBlackBoxDisabled { get; set; }

        [JsonProperty("isValid")]
        [Key(nameof(IsValid))]
        public bool IsValid { get; set; }

        [JsonProperty("licenseNumber")]
        [Key(nameof(LicenseNumber))]
        public int LicenseNumber { get; set; }
        #endregion Properties

        #region Constructors
        public EnterpriseLicenseData()
        { }
        #endregion Constructors
    }
}
