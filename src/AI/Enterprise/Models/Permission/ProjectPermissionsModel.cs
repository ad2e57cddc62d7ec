/*
 * Pairs a project id with a nullable permission list whose items serialize as enum names in JSON.
 */
using System;
using AI.Domain.Permission;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Models.Permission;

public class ProjectPermissionsModel
{
    public Guid ProjectId { get; set; }

    [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
    public PermissionType[]? Permissions { get; set; }
}
