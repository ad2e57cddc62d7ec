/*
 * Authentication settings for one domain: the credentials, a test URL, a form URL, an XPath that
 * locates the login form, a regular expression for success, and how the form is detected. Strings
 * are compared and hashed ignoring case, and Credentials is compared through its own equality.
 * FormDetection takes part in neither, so two items that differ only there are equal.
 */
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Common;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using Utilities.Common.Extensions;

namespace AI.Domain.ScanSettings.BlackBox;

[MessagePackObject]
public sealed class AuthenticationItem : IEquatable<AuthenticationItem>
{
    [Key("domain")]
    [JsonProperty("domain")]
    public string Domain { get; set; }

    /// <summary>
    /// Starts as an empty credentials object rather than null.
    /// </summary>
    [Key("credentials")]
    [JsonProperty("credentials")]
    public AuthenticationCredentials Credentials { get; set; } = new();

    [Key("testUrl")]
    [JsonProperty("test_url")]
    public string TestUrl { get; set; }

    [Key("formUrl")]
    [JsonProperty("form_url")]
    public string FormUrl { get; set; }

    /// <summary>
    /// The default XPath matches form elements at any depth below the context node.
    /// </summary>
    [Key("formXPath")]
    [JsonProperty("form_xpath")]
    public string FormXpath { get; set; } = ".//form";

    [Key("regexpOfSuccess")]
    [JsonProperty("regexp_of_success")]
    public string RegexpOfSuccess { get; set; }

    /// <summary>
    /// Serialized by enum name, under the JSON key "formDetection" rather than a snake_case name.
    /// </summary>
    [Key("formDetection")]
    [JsonProperty("formDetection")]
    [JsonConverter(typeof(StringEnumConverter))]
    public BlackBoxFormDetection FormDetection { get; set; }


    public override int GetHashCode()
    {
        var hash = new AI.Common.HashCode(-1057830731);
        hash = hash.Add(Domain, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(Credentials);
        hash = hash.Add(TestUrl, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(FormUrl, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(FormXpath, StringComparer.OrdinalIgnoreCase);
        hash = hash.Add(RegexpOfSuccess, StringComparer.OrdinalIgnoreCase);

        return (int)hash;
    }

    /// <summary>
    /// For example, domains "Example.org" and "example.ORG" with otherwise equal fields compare
    /// equal.
    /// </summary>
    public bool Equals(AuthenticationItem other) =>
        other is not null &&
        string.Equals(Domain, other.Domain, StringComparison.OrdinalIgnoreCase) &&
        Credentials.SafeEquals(other.Credentials) &&
        string.Equals(TestUrl, other.TestUrl, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(FormUrl, other.FormUrl, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(FormXpath, other.FormXpath, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(RegexpOfSuccess, other.RegexpOfSuccess, StringComparison.OrdinalIgnoreCase);
}
