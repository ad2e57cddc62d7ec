/*
 * Proxy settings for black-box scans: an on/off switch, host, optional port, proxy type, username,
 * password and an optional stored credentials id. Clone makes a deep copy by MessagePack round
 * trip, and Equals and GetHashCode cover the same seven fields, so equal settings hash alike.
 */
using System;
using AI.Common;
using Utilities.Common.Extensions;
using MessagePack;
using HashCode = AI.Common.HashCode;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject(false)]
public sealed class BlackBoxProxySettings : IEquatable<BlackBoxProxySettings>
{
	[Key("isEnabled")]
	public bool IsEnabled { get; set; }

	[Key("host")]
	public string? Host { get; set; }

	[Key("port")]
	public int? Port { get; set; }

	[Key("type")]
	public ProxyType Type { get; set; }

	[Key("username")]
	public string? Username { get; set; }

	[Key("password")]
	public string? Password { get; set; }

	[Key("credentialsId")]
	public Guid? CredentialsId { get; set; }

	public BlackBoxProxySettings Clone()
	{
		// Every property carries a Key, so the round trip keeps all of them.
		var options = MessagePackSerializerOptions.Standard;
		return MessagePackSerializer.Deserialize<BlackBoxProxySettings>(MessagePackSerializer.Serialize(this, options), options);
	}

	public override int GetHashCode()
	{
		return new HashCode(1966313927) //BlackBoxProxySettings.GetHashCode()
			.Add(Host, StringComparer.Ordinal)
			.Add(IsEnabled)
			.Add(Port)
			.Add((int)Type)
			.Add(Username, StringComparer.Ordinal)
			.Add(Password, StringComparer.Ordinal)
			.Add(CredentialsId);
	}

	/// <summary>
	/// IsEnabled is only one field among seven, so two disabled proxies still differ if any other
	/// field differs; Port compares as nullable, so two null ports are equal.
	/// </summary>
	public bool Equals(BlackBoxProxySettings? other) =>
		other != null &&
		IsEnabled == other.IsEnabled &&
		Host.OrdinalEquals(other.Host) &&
		Port == other.Port &&
		Type == other.Type &&
		Username.OrdinalEquals(other.Username) &&
		Password.OrdinalEquals(other.Password) &&
		CredentialsId == other.CredentialsId;
}
