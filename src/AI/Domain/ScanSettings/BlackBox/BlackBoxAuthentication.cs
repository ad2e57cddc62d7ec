/*
 * Black-box authentication settings form a tree: BlackBoxAuthentication wraps an
 * AuthenticationItem, which holds the login form details and an AuthenticationCredentials, which
 * in turn holds cookies and MappedAuthenticationObject entries for login and password. Each class
 * serializes through MessagePack and through JSON with mostly snake_case names. Equality and
 * hashing cascade down the tree, with strings compared ordinally. The initializers create every
 * nested object, so a fresh instance has no null children.
 */
#region Usings

using System;
using AI.Common;
using Utilities.Common.Extensions;
using AI.Domain.ScanSettings.BlackBox.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using HashCode = AI.Common.HashCode;

#endregion

namespace AI.Domain.ScanSettings.BlackBox
{
	[MessagePackObject(false)]
	public sealed class BlackBoxAuthentication : IEquatable<BlackBoxAuthentication>
	{
		[Key(0)]
		[JsonProperty("auth_item")]
		public AuthenticationItem AuthItem { get; set; } = new AuthenticationItem();

		/// <summary>
		/// Deep copy by a MessagePack round trip; every property in the tree carries a Key, so the
		/// copy keeps all of them.
		/// </summary>
		public BlackBoxAuthentication Clone()
		{
			var options = MessagePackSerializerOptions.Standard;
			return MessagePackSerializer.Deserialize<BlackBoxAuthentication>(MessagePackSerializer.Serialize(this, options), options);
		}

		/// <summary>
		/// Hash comes from AuthItem alone, matching Equals, which compares only AuthItem.
		/// </summary>
		public override int GetHashCode() => AuthItem.GetHashCode();

		public bool Equals(BlackBoxAuthentication? other)
		{
			return other != null &&
				AuthItem.SafeEquals(other.AuthItem);
		}
	}

	/// <summary>
	/// Login form setup: domain, credentials, test and form URLs, the XPath that finds the form, a
	/// regexp of success and the form detection mode.
	/// </summary>
	[MessagePackObject(false)]
	public sealed class AuthenticationItem : IEquatable<AuthenticationItem>
	{
		[Key("domain")]
		[JsonProperty("domain")]
		public string? Domain { get; set; }

		[Key("credentials")]
		[JsonProperty("credentials")]
		public AuthenticationCredentials Credentials { get; set; } = new AuthenticationCredentials();

		[Key("testUrl")]
		[JsonProperty("test_url")]
		public string? TestUrl { get; set; }

		[Key("formUrl")]
		[JsonProperty("form_url")]
		public string? FormUrl { get; set; }

		/// <summary>
		/// Defaults to an XPath matching any form element below the current node.
		/// </summary>
		[Key("formXPath")]
		[JsonProperty("form_xpath")]
		public string? FormXpath { get; set; } = ".//form";

		[Key("regexpOfSuccess")]
		[JsonProperty("regexp_of_success")]
		public string? RegexpOfSuccess { get; set; }

		[Key("formDetection")]
		[JsonProperty("formDetection")]
		[JsonConverter(typeof(StringEnumConverter))]
		public BlackBoxFormDetection FormDetection { get; set; }

		/// <summary>
		/// Combines the same fields Equals compares, strings through the ordinal comparer;
		/// FormDetection takes part in neither, so items differing only in it are equal and hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return new HashCode(-1057830731) //AuthenticationItem.GetHashCode()
				.Add(Domain, StringComparer.Ordinal)
				.Add(Credentials, null!)
				.Add(TestUrl, StringComparer.Ordinal)
				.Add(FormUrl, StringComparer.Ordinal)
				.Add(FormXpath, StringComparer.Ordinal)
				.Add(RegexpOfSuccess, StringComparer.Ordinal);
		}

		/// <summary>
		/// Field-by-field comparison that stops at the first mismatch; a null other is unequal.
		/// </summary>
		public bool Equals(AuthenticationItem? other)
		{
			return other != null &&
				Domain.OrdinalEquals(other.Domain) &&
				Credentials.SafeEquals(other.Credentials) &&
				TestUrl.OrdinalEquals(other.TestUrl) &&
				FormUrl.OrdinalEquals(other.FormUrl) &&
				FormXpath.OrdinalEquals(other.FormXpath) &&
				RegexpOfSuccess.OrdinalEquals(other.RegexpOfSuccess);
		}
	}

	/// <summary>
	/// Credentials with an auth type, a single cookie string, a jagged cookie array, login and
	/// password entries and an optional stored credentials id.
	/// </summary>
	[MessagePackObject(false)]
	public sealed class AuthenticationCredentials : IEquatable<AuthenticationCredentials>
	{
		[Key("type")]
		[JsonProperty("type")]
		public AuthType Type { get; set; } = AuthType.None;

		[Key("cookie")]
		[JsonProperty("cookie")]
		public string? Cookie { get; set; }

		/// <summary>
		/// Jagged array whose inner arrays may be null; Equals and GetHashCode both allow that.
		/// </summary>
		[Key("cookies")]
		[JsonProperty("cookies")]
		public string?[][]? CookiesArray { get; set; }

		[Key("login")]
		[JsonProperty("login")]
		public MappedAuthenticationObject Login { get; set; } = new MappedAuthenticationObject();

		[Key("password")]
		[JsonProperty("password")]
		public MappedAuthenticationObject Password { get; set; } = new MappedAuthenticationObject();

		[Key("credentialsId")]
		[JsonProperty("credentials_id")]
		public Guid? CredentialsId { get; set; }

		/// <summary>
		/// The final callback folds in the outer array length, then for each non-null inner array
		/// its length and every string ordinally; null inner arrays add nothing.
		/// </summary>
		public override int GetHashCode()
		{
			return new HashCode(-221557904) //AuthenticationCredentials.GetHashCode()
				.Add(Cookie, StringComparer.Ordinal)
				.Add((int)Type)
				.Add(Cookie, StringComparer.Ordinal)
				.Add(Login, null!)
				.Add(Password, null!)
				.Add(CredentialsId)
				.Add(CookiesArray is null ? 0 : CookiesArray.Length, (hash, __) =>
				{
					for (var i = 0; i < CookiesArray!.Length; i++)
					{
						var cookieArr = CookiesArray[i];
						if (cookieArr is null) continue;
						hash = hash.Add(cookieArr.Length, (h, _) =>
						{
							for (var j = 0; j < cookieArr.Length; j++)
							{
								h = h.Add(cookieArr[j], StringComparer.Ordinal);
							}
							return h;
						});
					}

					return hash;
				});
		}

		public bool Equals(AuthenticationCredentials? other)
		{
			if (other == null || Type != other.Type)
			{
				return false;
			}

			// True when both arrays are null or both exist with equal outer length; it is settled
			// before the loop so the loop can index other.CookiesArray at every i.
			var sameArrays = CookiesArray == null && other.CookiesArray == null ||
				(CookiesArray != null && other.CookiesArray != null &&
					CookiesArray.Length == other.CookiesArray.Length);

			if (!Cookie.OrdinalEquals(other.Cookie) || !Login.SafeEquals(other.Login) ||
				!Password.SafeEquals(other.Password) || CredentialsId != other.CredentialsId || !sameArrays)
			{
				return false;
			}

			// Both arrays are null here, since sameArrays held.
			if (CookiesArray == null)
			{
				return true;
			}

			// Compares row by row, where rows must be both null or of equal length, then string by
			// string; for example [["a","b"]] and [["a","c"]] fail at j = 1, while [null] and
			// [null] are equal.
			for (var i = 0; i < CookiesArray.Length && sameArrays; i++)
			{
				var current = CookiesArray[i];
				var otherItem = other.CookiesArray?[i];
				var areNullCookiesArrays = current == null && otherItem == null ||
					(current != null && otherItem != null && current.Length == otherItem.Length);
				sameArrays = areNullCookiesArrays;

				// Two null rows count as a match and the loop moves on; a length mismatch has
				// already set sameArrays to false, which ends the loop.
				if (!areNullCookiesArrays || current == null)
				{
					continue;
				}

				for (var j = 0; j < current.Length && sameArrays; j++)
				{
					sameArrays = current[j].OrdinalEquals(otherItem![j]);
				}
			}

			return sameArrays;
		}
	}

	/// <summary>
	/// Name, value and regexp strings with an IsRegexp flag; equality and hashing cover all four
	/// fields, strings ordinally.
	/// </summary>
	[MessagePackObject(false)]
	public sealed class MappedAuthenticationObject : IEquatable<MappedAuthenticationObject>
	{
		[Key("name")]
		[JsonProperty("name")]
		public string? Name { get; set; }

		[Key("value")]
		[JsonProperty("value")]
		public string? Value { get; set; }

		[Key("regexp")]
		[JsonProperty("regexp")]
		public string? Regexp { get; set; }

		[Key("isRegexp")]
		[JsonProperty("is_regexp")]
		public bool IsRegexp { get; set; }

		public override int GetHashCode()
		{
			return new HashCode(-2003626366) //MappedAuthenticationObject.GetHashCode()
				.Add(Name, StringComparer.Ordinal)
				.Add(Value, StringComparer.Ordinal)
				.Add(Regexp, StringComparer.Ordinal)
				.Add(IsRegexp);
		}

		public bool Equals(MappedAuthenticationObject? other) =>
			other != null &&
			Name.OrdinalEquals(other.Name) &&
			Value.OrdinalEquals(other.Value) &&
			Regexp.OrdinalEquals(other.Regexp) &&
			IsRegexp == other.IsRegexp;
	}

}
