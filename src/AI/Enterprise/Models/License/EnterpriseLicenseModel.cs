/*
 * Holds the full license view: the minimal license fields plus the current date and a validity
 * flag. JSON uses camelCase keys and MessagePack uses PascalCase keys.
 */
using System;
using AI.Domain.ScanSettings.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.License;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class EnterpriseLicenseModel
{
    [JsonProperty("licenseNumber")]
    [Key("LicenseNumber")]
    public int LicenseNumber { get; set; }

    [JsonProperty("client")]
    [Key("Client")]
    public string Client { get; set; }

    /// <summary>
    /// Carried only as data; nothing here compares it with EndDate.
    /// </summary>
    [JsonProperty("currentDate")]
    [Key("CurrentDate")]
    public DateTime CurrentDate { get; set; }

    [JsonProperty("endDate")]
    [Key("EndDate")]
    public DateTime EndDate { get; set; }

    [JsonProperty("limitProjects")]
    [Key("LimitProjects")]
    public int LimitProjects { get; set; }

    [JsonProperty("maxAgents")]
    [Key("MaxAgents")]
    public int MaxAgents { get; set; }

    /// <summary>
    /// The item converter writes each language group as its name in JSON.
    /// </summary>
    [JsonProperty("languages", ItemConverterType = typeof(StringEnumConverter))]
    [Key("Languages")]
    public ProgrammingLanguageGroup[] Languages { get; set; }

    /// <summary>
    /// A plain settable flag that is not worked out from the dates or from Perpetual.
    /// </summary>
    [JsonProperty("isValid")]
    [Key("IsValid")]
    public bool IsValid { get; set; }

    [JsonProperty("perpetual")]
    [Key("Perpetual")]
    public bool Perpetual { get; set; }
}
