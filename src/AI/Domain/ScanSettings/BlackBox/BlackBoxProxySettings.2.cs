/*
 * Proxy settings for black-box scanning: enabled flag, host, optional port, proxy type, username,
 * password and optional credentials id, stored under string MessagePack keys. Clone makes a deep
 * copy through a MessagePack round trip. Hashing and equality cover the same seven fields with the
 * same case rules, so settings that are equal always hash alike.
 */
using AI.Common;
using MessagePack;
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public sealed class BlackBoxProxySettings : IEquatable<BlackBoxProxySettings>
{
    /// <summary>
    /// Proxies are disabled unless this is set.
    /// </summary>
    [Key("isEnabled")]
    public bool IsEnabled { get; set; } = false;

    [Key("host")]
    public string Host { get; set; }

    [Key("port")]
    public int? Port { get; set; }

    [Key("type")]
    public ProxyType Type { get; set; }

    [Key("username")]
    public string Username { get; set; }

    [Key("password")]
    public string Password { get; set; }

    [Key("credentialsId")]
    public Guid? CredentialsId { get; set; }


    /// <summary>
    /// Serializes and deserializes to get an independent copy, including the password and
    /// credentials id.
    /// </summary>
    public BlackBoxProxySettings Clone()
    {
        return MessagePackSerializer.Deserialize<BlackBoxProxySettings>(MessagePackSerializer.Serialize(this));
    }

    /// <summary>
    /// Uses the same comparer for each string as Equals does, so "Proxy.Local" and "proxy.local"
    /// hash the same, while passwords that differ only in case may not.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new AI.Common.HashCode(1966313927);

        hash = hash.Add(Host, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(IsEnabled);
        hash = hash.Add(Port);
        hash = hash.Add((byte)Type);
        hash = hash.Add(Username, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(Password, StringComparer.Ordinal);
        hash = hash.Add(CredentialsId);

        return (int)hash;
    }

    /// <summary>
    /// Host and Username compare ignoring case; Password compares exactly. Port compares as a nullable, so null
    /// equals only null.
    /// </summary>
    public bool Equals(BlackBoxProxySettings? other) =>
        other is not null &&
        IsEnabled == other.IsEnabled &&
        string.Equals(Host, other.Host, StringComparison.OrdinalIgnoreCase) &&
        Port == other.Port &&
        Type == other.Type &&
        string.Equals(Username, other.Username, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(Password, other.Password, StringComparison.Ordinal) &&
        CredentialsId == other.CredentialsId;
}
