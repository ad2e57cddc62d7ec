/*
 * Holds a license summary without the current date or validity flag of EnterpriseLicenseModel.
 * JSON keys are camelCase while MessagePack keys are PascalCase, so the two formats name each
 * field differently.
 */
using System;
using AI.Domain.ScanSettings.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.License;

[JsonObject(MemberSerialization.OptOut)]
[MessagePackObject(keyAsPropertyName: false)]
public class EnterpriseLicenseMinimalModel
{
    [JsonProperty("licenseNumber")]
    [Key("LicenseNumber")]
    public int LicenseNumber { get; set; }

    [JsonProperty("client")]
    [Key("Client")]
    public string Client { get; set; }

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
    /// Each language group goes to JSON as its enum name, while MessagePack keeps its own enum
    /// encoding.
    /// </summary>
    [JsonProperty("languages", ItemConverterType = typeof(StringEnumConverter))]
    [Key("Languages")]
    public ProgrammingLanguageGroup[] Languages { get; set; }

    /// <summary>
    /// Stored apart from EndDate; nothing here relates the two.
    /// </summary>
    [JsonProperty("perpetual")]
    [Key("Perpetual")]
    public bool Perpetual { get; set; }
}
