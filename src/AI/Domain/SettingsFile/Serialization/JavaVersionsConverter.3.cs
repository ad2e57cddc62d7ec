/*
 * Converts JavaVersions to and from JSON. Reading accepts either a member name, matched
 * case-insensitively, or the plain numbers "8", "11" and "17". Writing emits only those plain
 * numbers. Newtonsoft selects the converter through CanConvert and then routes reads and writes to
 * ReadJson and WriteJson.
 */
using System.ComponentModel;
using AI.Domain.ScanSettings.Enums;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace AI.Domain.SettingsFile.serialization;

/// <summary>
/// Java versions were stored as numbers in settings for 1.5 - 1.7
/// since include was updated, these numbers are no longer usable. this converter keeps them valid
/// </summary>
[UsedImplicitly]
public class JavaVersionsConverter : StringEnumConverter
{
	private const string Jdk8Name = "8";
	private const string Jdk11Name = "11";
	private const string Jdk17Name = "17";

	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(JavaVersions);
	}

	public override object ReadJson(
		JsonReader reader,
		Type objectType,
		object existingValue,
		JsonSerializer serializer)
	{
		// A numeric token such as 11 becomes "11" here, so the switch below still matches it.
		var typeName = reader.Value.ToString();

		// TryParse also accepts numeric text, so IsDefined rejects any number that matches no
		// member.
		if (Enum.TryParse(typeName, true, out JavaVersions javaVersion) && Enum.IsDefined(typeof(JavaVersions), javaVersion))
			return javaVersion;

		// Anything else, for example "9", throws.
		return typeName switch
		{
			Jdk8Name => JavaVersions.v1_8,
			Jdk11Name => JavaVersions.v1_11,
			Jdk17Name => JavaVersions.v1_17,
			_ => throw new ArgumentException("Unknown java version " + typeName)
		};
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		// Returning before the cast avoids unboxing null.
		if (value == null)
		{
			writer.WriteNull();
			return;
		}

		var javaVersion = (JavaVersions)value;

		// Members other than these three throw, even though they can still be read by name.
		var typeName = javaVersion switch
		{
			JavaVersions.v1_17 => Jdk17Name,
			JavaVersions.v1_11 => Jdk11Name,
			JavaVersions.v1_8 => Jdk8Name,
			_ => throw new InvalidEnumArgumentException($"Unknown java version {value}")
		};

		writer.WriteValue(typeName);
	}
}
