/*
 * Describes one form field to fill: the field name, the value to enter, a regular expression and a
 * flag for whether that expression is used. All three strings are compared and hashed ignoring
 * case, so "User" and "user" name the same mapping.
 */
using AI.Common;
using MessagePack;
using Newtonsoft.Json;
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public sealed class MappedAuthenticationObject : IEquatable<MappedAuthenticationObject>
{
    [Key("name")]
    [JsonProperty("name")]
    public string Name { get; set; }

    [Key("value")]
    [JsonProperty("value")]
    public string Value { get; set; }

    [Key("regexp")]
    [JsonProperty("regexp")]
    public string Regexp { get; set; }

    [Key("isRegexp")]
    [JsonProperty("is_regexp")]
    public bool IsRegexp { get; set; }

    public override int GetHashCode()
    {
        var hash = new AI.Common.HashCode(-2003626366);
        hash = hash.Add(Name, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(Value, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(Regexp, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(IsRegexp);

        return (int)hash;
    }

    /// <summary>
    /// The Value comparison also ignores case, so values "Secret" and "secret" count as equal.
    /// </summary>
    public bool Equals(MappedAuthenticationObject? other) =>
        other is not null &&
        string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(Regexp, other.Regexp, StringComparison.OrdinalIgnoreCase) &&
        IsRegexp == other.IsRegexp;
}
