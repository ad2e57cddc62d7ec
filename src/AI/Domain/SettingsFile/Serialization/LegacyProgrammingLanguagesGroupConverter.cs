/*
 * Newtonsoft converter for LegacyProgrammingLanguageGroup that accepts member names or display
 * names and writes display names. One table maps each group to its display names, and a reverse
 * table built from it when the type loads maps each display name back. Reading tries a
 * case-insensitive enum parse first, then the reverse table; writing emits the first listed
 * display name, or the member name when the group is not in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile.Serialization;

public class LegacyProgrammingLanguagesGroupConverter : StringEnumConverter
{
    /// <summary>
    /// The first name in each list is the written form and the rest are only read, so C# reads as
    /// CSHARP_PORTABLE but is written back as CSharp (Windows, Linux).
    /// </summary>
    private static readonly Dictionary<LegacyProgrammingLanguageGroup, List<string>> _languagesToDisplayNames = new()
    {
        {
            LegacyProgrammingLanguageGroup.CSHARP_PORTABLE, new List<string> { "CSharp (Windows, Linux)", "C#" }
        },
        {
            LegacyProgrammingLanguageGroup.CSHARP_WINDOWS,
            new List<string> { "CSharp (Windows)" }
        }
    };

    /// <summary>
    /// Flattens the lists into name-to-group pairs; ToDictionary throws during type initialization
    /// if two groups share a display name, and lookups are case-sensitive.
    /// </summary>
    private static readonly Dictionary<string, LegacyProgrammingLanguageGroup> _displayNamesToLanguages =
        _languagesToDisplayNames
            .SelectMany(kv => kv.Value
                .Select(v => new { Key = v, Value = kv.Key })).ToDictionary(x => x.Key, x => x.Value);


    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(LegacyProgrammingLanguageGroup);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
        JsonSerializer serializer)
    {
        var readValue = reader.Value!.ToString()!;
        // Case-insensitive member names win; IsDefined rejects numeric text that names no member.
        if (Enum.TryParse<LegacyProgrammingLanguageGroup>(readValue, true, out var parsed) &&
            Enum.IsDefined(typeof(LegacyProgrammingLanguageGroup), parsed))
        {
            return parsed;
        }

        // A miss returns the enum's default value, and only a result equal to None is treated as
        // unknown.
        var value = _displayNamesToLanguages.GetValueOrDefault(readValue);

        if (value == LegacyProgrammingLanguageGroup.None)
        {
            throw new ArgumentException($"Unknown programming language group {readValue}");
        }

        return value;
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (value is null)
        {
            writer.WriteNull();
            return;
        }

        var enumValue = (LegacyProgrammingLanguageGroup)value;

        // Groups absent from the table fall back to a one-item list holding their ToString text,
        // so First always has an element.
        var jdkString = _languagesToDisplayNames.GetValueOrDefault(enumValue, [enumValue.ToString()]);
        writer.WriteValue(jdkString.First());
    }
}
