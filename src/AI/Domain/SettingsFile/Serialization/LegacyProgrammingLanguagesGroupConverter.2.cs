/*
 * Json.NET converter for LegacyProgrammingLanguageGroup. It reads enum names in any case plus two
 * display strings for the C# groups. It writes those display strings for the two C# members and
 * the plain member name for every other member.
 */
using System;
using AI.Domain.ScanSettings.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.SettingsFile.Serialization;

public class LegacyProgrammingLanguagesGroupConverter : StringEnumConverter
{
    private const string CSharpWinOnlyName = "CSharp (Windows)";
    private const string CSharpName = "CSharp (Windows, Linux)";

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(LegacyProgrammingLanguageGroup);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var value = reader.Value.ToString();

        // As in the Java converter, IsDefined stops numeric text that matches no member from being
        // returned.
        if (Enum.TryParse(value, true, out LegacyProgrammingLanguageGroup v) && Enum.IsDefined(typeof(LegacyProgrammingLanguageGroup), v))
        {
            return v;
        }

        // The display strings are matched exactly, including case and spacing; anything else
        // throws.
        switch (value)
        {
            case CSharpWinOnlyName:
                return LegacyProgrammingLanguageGroup.CSharpWinOnly;
            case CSharpName:
                return LegacyProgrammingLanguageGroup.CSharp;

            default:
                throw new ArgumentException("Unknown programming language group " + value);
        }
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        var casted = (LegacyProgrammingLanguageGroup)value;

        // Other members fall back to their enum name, which the parse above reads back. CSharp
        // round-trips as "CSharp (Windows, Linux)".
        var result = casted switch
        {
            LegacyProgrammingLanguageGroup.CSharpWinOnly => CSharpWinOnlyName,
            LegacyProgrammingLanguageGroup.CSharp => CSharpName,

            _ => casted.ToString()
        };

        writer.WriteValue(result);
    }
}
