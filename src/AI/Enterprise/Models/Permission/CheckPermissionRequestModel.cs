/*
 * Carries a list of permission types, an optional project id and a check strategy; both enums are
 * read and written by Newtonsoft.Json as names, not numbers.
 */
using System;
using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Permission;

public class CheckPermissionRequestModel
{
    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public PermissionType[]? Permissions { get; set; }

    public Guid? ProjectId { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public PermissionCheckStrategy PermissionCheckStrategy { get; set; }
}
