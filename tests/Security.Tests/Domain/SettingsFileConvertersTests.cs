/*
 * Checks two JSON converters of the settings-file model through Newtonsoft.Json. The first turns
 * the Java version into the bare JDK number and back. The second turns a legacy language group
 * into one of its display names and back. The Java version is converted with no converter passed
 * to the serializer, while the language-group converter is registered in the serializer settings.
 * Each test reads literal JSON and asserts on the enum value, the text written back and what
 * invalid input does.
 */
using System;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Domain.SettingsFile.Serialization;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests.Domain;

public class SettingsFileConvertersTests
{
    [Fact]
    public void JavaVersionIsReadAndWrittenAsJdkNumber()
    {
        // No converter is passed here, so the step from the text "17" to an enum member comes from
        // the model types themselves.
        var file = JsonConvert.DeserializeObject<PreviousSettingFile>(
            "{\"ProjectName\":\"demo\",\"JavaSettings\":{\"Version\":\"17\",\"Parameters\":\"-Xmx1g\"}}");

        Assert.Equal(JavaVersions.v1_17, file.JavaSettings.Version);
        Assert.Contains("\"Version\":\"17\"", JsonConvert.SerializeObject(file.JavaSettings));
        // The enum member name is accepted as well as the bare number, so "v1_11" also reads as
        // v1_11.
        Assert.Equal(JavaVersions.v1_11, JsonConvert.DeserializeObject<JavaPreviousSettingsFile>("{\"Version\":\"v1_11\"}").Version);
        // A number with no matching member, such as 9, makes deserialization throw instead of
        // giving a default value.
        Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<JavaPreviousSettingsFile>("{\"Version\":\"9\"}"));
    }

    [Fact]
    public void LegacyLanguageGroupIsReadByDisplayNameAndWrittenByTheFirstOne()
    {
        // Registered in the settings, the converter is picked by CanConvert.
        var settings = new JsonSerializerSettings { Converters = { new LegacyProgrammingLanguagesGroupConverter() } };

        // "C#" is one of the display names of CSHARP_PORTABLE, not the name it is written with.
        Assert.Equal(LegacyProgrammingLanguageGroup.CSHARP_PORTABLE, JsonConvert.DeserializeObject<LegacyProgrammingLanguageGroup>("\"C#\"", settings));
        Assert.Equal(LegacyProgrammingLanguageGroup.CSHARP_WINDOWS, JsonConvert.DeserializeObject<LegacyProgrammingLanguageGroup>("\"CSharp (Windows)\"", settings));
        Assert.Equal(LegacyProgrammingLanguageGroup.JavaScript, JsonConvert.DeserializeObject<LegacyProgrammingLanguageGroup>("\"javascript\"", settings));
        // CSHARP_PORTABLE is read from "C#" but written as "CSharp (Windows, Linux)", so a round
        // trip keeps the value and changes the text.
        Assert.Equal("\"CSharp (Windows, Linux)\"", JsonConvert.SerializeObject(LegacyProgrammingLanguageGroup.CSHARP_PORTABLE, settings));
        Assert.Equal("\"EcmaScript\"", JsonConvert.SerializeObject(LegacyProgrammingLanguageGroup.EcmaScript, settings));
        // A name that matches no group throws instead of falling back to some member.
        Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<LegacyProgrammingLanguageGroup>("\"Cobol\"", settings));
        // CanConvert refuses other enum types, so registering the converter globally leaves them
        // to the default handling.
        Assert.False(new LegacyProgrammingLanguagesGroupConverter().CanConvert(typeof(JavaVersions)));
    }
}
