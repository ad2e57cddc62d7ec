/*
 * Wraps a single AuthenticationItem and delegates hashing and equality to it.
 */
using MessagePack;
using Newtonsoft.Json;
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public sealed class BlackBoxAuthentication : IEquatable<BlackBoxAuthentication>
{
    [Key(0)]
    [JsonProperty("auth_item")]
    public AuthenticationItem AuthItem { get; set; } = new();

    /// <summary>
    /// Makes a deep copy by serializing to MessagePack and reading the bytes back. Only data that
    /// MessagePack writes carries into the copy.
    /// </summary>
    public BlackBoxAuthentication Clone()
    {
        return MessagePackSerializer.Deserialize<BlackBoxAuthentication>(MessagePackSerializer.Serialize(this));
    }

    public override int GetHashCode()
    {
        return AuthItem.GetHashCode();
    }



    public bool Equals(BlackBoxAuthentication other) =>
        other is not null &&
        AuthItem.SafeEquals(other.AuthItem);
}
