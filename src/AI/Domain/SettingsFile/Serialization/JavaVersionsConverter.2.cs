/*
 * Json.NET converter for JavaVersions that writes versions as the bare numbers "8", "11", "17" and
 * "21". It reads either enum names in any case or those numbers.
 */
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;

namespace AI.Domain.SettingsFile.Serialization;

public class JavaVersionsConverter : StringEnumConverter
{
    private const string Jdk8Name = "8";
    private const string Jdk11Name = "11";
    private const string Jdk17Name = "17";
    private const string Jdk21Name = "21";

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(JavaVersions);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var value = reader.Value.ToString();

        // Enum.TryParse also accepts numeric text, so a number such as "17" reaches the switch
        // below only when no member has that underlying value; IsDefined rejects the rest.
        if (Enum.TryParse(value, true, out JavaVersions v) && Enum.IsDefined(typeof(JavaVersions), v))
        {
            return v;
        }

        // Any other text throws ArgumentException, which stops deserialization.
        return value switch
        {
            Jdk8Name => JavaVersions.v1_8,
            Jdk11Name => JavaVersions.v1_11,
            Jdk17Name => JavaVersions.v1_17,
            Jdk21Name => JavaVersions.v1_21,
            _ => throw new ArgumentException("Unknown java version " + value),
        };
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        var casted = (JavaVersions)value;

        // A member with no arm here throws InvalidEnumArgumentException, so a value added to the
        // enum also needs a number here and in ReadJson.
        var result = casted switch
        {
            JavaVersions.v1_21 => Jdk21Name,
            JavaVersions.v1_17 => Jdk17Name,
            JavaVersions.v1_11 => Jdk11Name,
            JavaVersions.v1_8 => Jdk8Name,
            _ => throw new InvalidEnumArgumentException($"Unknown java version {value}"),
        };

        writer.WriteValue(result);
    }
}
