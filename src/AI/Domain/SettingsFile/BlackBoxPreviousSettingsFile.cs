using AI.Domain.ScanSettings.BlackBox.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonSerializer=Newtonsoft.Json.JsonSerializer;

namespace AI.Domain.SettingsFile;

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
public sealed class BlackBoxPreviousSettingsFile
{
	public string Site { get; set; }

	/// <summary>
	/// Stored as the enum name, not its number, so renumbering BlackBoxScanLevel does not change
	/// how old files load.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public BlackBoxScanLevel Level { get; set; }

	[JsonConverter(typeof(StringEnumConverter))]
	public ScanScope ScanScope { get; set; }
	/// <summary>
	/// Header names map to values; a null dictionary is written out as null because no ignore rule
	/// is set here.
	/// </summary>
	public IReadOnlyDictionary<string, string> AdditionalHttpHeaders { get; set; }
	public BlackBoxAuthenticationPreviousSettingsFile Authentication { get; set; }

	/// <summary>
	/// When no proxy is configured the property is left out of the file entirely rather than
	/// written as null.
	/// </summary>
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public BlackBoxProxyPreviousSettingsFile ProxySettings { get; set; }

	public bool RunAutocheckAfterScan { get; set; }
}

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
public sealed class BlackBoxAuthenticationPreviousSettingsFile
{
	/// <summary>
	/// Type tells which of Form, Http or Cookie is meant to be filled; the others are omitted when
	/// null.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public AuthType Type { get; set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public BlackBoxFormAuthenticationPreviousSettingsFile Form { get; set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public BlackBoxHttpAuthenticationPreviousSettingsFile Http { get; set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public BlackBoxRawCookieAuthenticationPreviousSettingsFile Cookie { get; set; }
}

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
public sealed class BlackBoxFormAuthenticationPreviousSettingsFile
{
	/// <summary>
	/// LoginKey and PasswordKey name the form fields, while Login and Password are the values
	/// posted into them.
	/// </summary>
	public string LoginKey { get; set; }
	public string PasswordKey { get; set; }
	public string Login { get; set; }
	public string Password { get; set; }
	public string FormAddress { get; set; }
	public string FormXPath { get; set; }
	public string ValidationTemplate { get; set; }
}

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
public class BlackBoxHttpAuthenticationPreviousSettingsFile
{
	public string Login { get; set; }
	public string Password { get; set; }

	public string ValidationAddress { get; set; }
}

/// <remarks>This class should not be modified! It was not bumped to version 2.0.0, so it can't be updated! Use settings versions instead!</remarks>
public class BlackBoxRawCookieAuthenticationPreviousSettingsFile
{
	public string ValidationAddress { get; set; }
	public string ValidationTemplate { get; set; }
	public string Cookie { get; set; }
}
