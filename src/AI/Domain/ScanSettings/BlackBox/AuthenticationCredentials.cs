/*
 * Credentials for one authentication setup: a type, a single cookie string, login and password
 * field mappings, a jagged array of cookies and an optional credentials id. They are serialized
 * under string keys for MessagePack and JSON. Equals compares Type and CredentialsId exactly,
 * Cookie ignoring case, Login and Password through SafeEquals, and CookiesArray element by element
 * ignoring case.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Common;
using MessagePack;
using Newtonsoft.Json;
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public sealed class AuthenticationCredentials : IEquatable<AuthenticationCredentials>
{
    /// <summary>
    /// Defaults to AuthType.None.
    /// </summary>
    [Key("type")]
    [JsonProperty("type")]
    public AuthType Type { get; set; } = AuthType.None;

    [Key("cookie")]
    [JsonProperty("cookie")]
    public string Cookie { get; set; }

    /// <summary>
    /// Login and Password start as new instances rather than null.
    /// </summary>
    [Key("login")]
    [JsonProperty("login")]
    public MappedAuthenticationObject Login { get; set; } = new();

    [Key("password")]
    [JsonProperty("password")]
    public MappedAuthenticationObject Password { get; set; } = new();

    /// <summary>
    /// Jagged array; each inner array is compared as a whole, including its length.
    /// </summary>
    [Key("cookies")]
    [JsonProperty("cookies")]
    public string[][] CookiesArray { get; set; }

    [Key("credentialsId")]
    [JsonProperty("credentials_id")]
    public Guid? CredentialsId { get; set; }

    public override int GetHashCode()
    {
        var hash = new AI.Common.HashCode(-221557904);
        hash = hash.Add(Cookie, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add((byte)Type);
        hash = hash.Add(Cookie, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(Login);
        hash = hash.Add(Password);
        hash = hash.Add(CredentialsId);

        if (CookiesArray != null)
        {
            hash.Add(CookiesArray.Length);
            for (int i = 0; i < CookiesArray.Length; i++)
            {
                var innerArray = CookiesArray[i];
                if (innerArray != null)
                {
                    hash.Add(innerArray.Length);
                    for (int j = 0; j < innerArray.Length; j++)
                    {
                        hash.Add(innerArray[j], StringComparer.Ordinal);
                    }
                }
            }
        }

        return (int)hash;
    }

    public bool Equals(AuthenticationCredentials other)
    {
        // Checks the scalar fields and only the outer lengths of CookiesArray here. Two null
        // arrays count as equal, and one null array counts as unequal, so null against an empty
        // array gives false.
        bool result = other is not null &&
                      Type == other.Type &&
                      string.Equals(Cookie, other.Cookie, StringComparison.OrdinalIgnoreCase) &&
                      Login.SafeEquals(other.Login) &&
                      Password.SafeEquals(other.Password) &&
                      ((CookiesArray == null && other.CookiesArray == null) || (CookiesArray != null && other.CookiesArray != null && CookiesArray.Length == other.CookiesArray.Length)) &&
                      CredentialsId == other.CredentialsId;

        // Compares the cookie arrays pair by pair only after the outer lengths matched, and stops
        // at the first mismatch. Entries are compared ignoring case, so {"SID","abc"} equals
        // {"sid","ABC"}.
        if (result && CookiesArray != null)
        {
            for (int i = 0; i < CookiesArray.Length && result; i++)
            {
                var left = CookiesArray[i];
                // When result is still true here, other.CookiesArray is non-null and has the same
                // length, so indexing by i stays in range.
                var right = other.CookiesArray?[i];

                // Two null inner arrays match; otherwise both must be non-null with equal lengths
                // before their elements are compared.
                result &= (left == null && right == null) || (left != null && right != null && left.Length == right.Length);

                if (result && left != null)
                {
                    for (int j = 0; j < left.Length && result; j++)
                    {
                        result &= string.Equals(left[j], right[j], StringComparison.OrdinalIgnoreCase);
                    }
                }
            }
        }

        return result;
    }
}
