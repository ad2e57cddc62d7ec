/*
 * Newtonsoft converter for JavaVersions that reads member names or short JDK numbers and writes
 * the short numbers. ReadJson first tries a case-insensitive enum parse, then maps 8, 11, 17 and
 * 21 to members; WriteJson maps back, so input v1_17 is written out as 17.
 */
using System;
using System.ComponentModel;
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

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

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer)
    {
        var readValue = reader.Value!.ToString()!;
        // IsDefined drops numeric text that parses but names no member, so such input reaches the
        // switch below.
        if (Enum.TryParse<JavaVersions>(readValue, true, out var parsed) &&
            Enum.IsDefined(typeof(JavaVersions), parsed))
        {
            return parsed;
        }

        // Any other text, such as 9, throws ArgumentException.
        return readValue switch
        {
            Jdk8Name => JavaVersions.v1_8,
            Jdk11Name => JavaVersions.v1_11,
            Jdk17Name => JavaVersions.v1_17,
            Jdk21Name => JavaVersions.v1_21,
            _ => throw new ArgumentException($"Unknown java version {readValue}")
        };
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (value is null)
        {
            writer.WriteNull();
            return;
        }

        var enumValue = (JavaVersions)value;

        // Only these four members have a short name; any other member throws
        // InvalidEnumArgumentException.
        var jdkString = enumValue switch
        {
            JavaVersions.v1_21 => Jdk21Name,
            JavaVersions.v1_17 => Jdk17Name,
            JavaVersions.v1_11 => Jdk11Name,
            JavaVersions.v1_8 => Jdk8Name,
            _ => throw new InvalidEnumArgumentException($"Unknown java version {value}")
        };
        writer.WriteValue(jdkString);
    }
}
