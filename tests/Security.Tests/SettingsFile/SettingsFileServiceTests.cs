/*
 * Exercises SettingsFileService on project settings JSON. ReadAsync chains parsing, version check,
 * migration when needed and schema validation, and the result is mapped through the AutoMapper
 * profile to the wizard's ProjectSettingsModel. Cases cover a current version 1.7 file, a 1.5 file
 * migrated to the current layout, files refused by parsing, version or schema, and finding the
 * file in a folder. The mapper instance is shared between the service and the tests, so both use
 * the same mapping.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using AI.Domain.Logic.Implementations;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AutoMapper;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests.SettingsFile;

public class SettingsFileServiceTests
{
    /// <summary>
    /// Version 1.7 is the current format, so ReadAsync skips migration for this text.
    /// </summary>
    private const string CurrentFile = """
        {
          "Version": "1.7",
          "ProjectName": "Shop",
          "ProgrammingLanguages": [ "Java", "NetCsharpVB" ],
          "ScanModules": [ "MachineLearning", "CodePatternsAnalysis", "ScaNew" ],
          "UseCustomPmRules": true,
          "SkipGitIgnoreFiles": true,
          "JavaSettings": { "Version": "17", "Parameters": "-Xmx2g", "CustomParameters": "--fast", "UsePublicAnalysisMethod": true },
          "WindowsDotNetSettings": { "ProjectType": "SolutionFile", "SolutionFile": "./Shop.sln" },
          "PmTaintSettings": { "CustomParameters": "-v", "UsePublicAnalysisMethod": true }
        }
        """;

    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();
    private readonly SettingsFileService _service;

    public SettingsFileServiceTests()
    {
        _service = new SettingsFileService(NullLogger.Instance, _mapper);
    }

    /// <summary>
    /// Parse, version check, migration when needed and schema validation, in the order the
    /// agent runs them on --project-settings-file.
    /// </summary>
    private async Task<AiprojSettingsFile> ReadAsync(string json)
    {
        var jSettings = _service.ParseJson(json);
        if (!_service.IsCurrentVersion(jSettings))
        {
            jSettings = _service.ConvertToCurrentVersion(jSettings);
        }

        // Validation runs on the converted JSON, so a migrated file must meet the current schema
        // too.
        await _service.ValidateSettingsFileAsync(jSettings.ToString());
        return jSettings.ToObject<AiprojSettingsFile>();
    }

    [Fact]
    public async Task CurrentFileIsReadAndMappedToTheProjectSettings()
    {
        var settings = await ReadAsync(CurrentFile);
        // Passes because the file lists modules that make a scan.
        Assert.True(_service.ValidateSettings(settings));

        var model = _mapper.Map<ProjectSettingsModel>(settings);

        Assert.Equal("Shop", model.ProjectName);
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.Java, LegacyProgrammingLanguageGroup.NetCsharpVB }, model.Languages);
        // Three listed modules turn on three analysis flags. ConfigurationFlawsAnalysis is not
        // listed, so its flag stays false.
        Assert.True(model.WhiteBoxSettings.StaticCodeAnalysisEnabled);
        Assert.True(model.WhiteBoxSettings.PatternMatchingEnabled);
        Assert.True(model.WhiteBoxSettings.SearchWithScaEnabled);
        Assert.False(model.WhiteBoxSettings.SearchForConfigurationFlawsEnabled);
        // The text version "17" becomes JavaVersions.v1_17.
        Assert.Equal(JavaVersions.v1_17, model.JavaSettings.Version);
        Assert.Equal("-Xmx2g", model.JavaSettings.Parameters);
        // The file's CustomParameters lands in LaunchParameters, and UsePublicAnalysisMethod lands
        // in UseAvailablePublicAndProtectedMethods.
        Assert.Equal("--fast", model.JavaSettings.LaunchParameters);
        Assert.True(model.JavaSettings.UseAvailablePublicAndProtectedMethods);
        Assert.Equal(DotNetProjectType.SolutionFile, model.DotNetSettings.ProjectType);
        Assert.Equal("./Shop.sln", model.DotNetSettings.SolutionFile);
        Assert.Equal("-v", model.PmTaintSettings.LaunchParameters);
        Assert.True(model.PmTaintSettings.UseAvailablePublicAndProtectedMethods);
        Assert.True(model.SkipGitIgnoreFiles);
        // A language block missing from the file stays null.
        Assert.Null(model.GoSettings);
    }

    [Fact]
    public async Task OlderFileIsMigratedToTheCurrentFormat()
    {
        // A version 1.5 file with one flat ProgrammingLanguage and flat CustomParameters and
        // UsePublicAnalysisMethod options.
        const string previousFile = """
            {
              "Version": "1.5",
              "ProjectName": "Legacy",
              "ProgrammingLanguage": "Java",
              "CustomParameters": "--old",
              "UsePublicAnalysisMethod": false,
              "ScanModules": [ "MachineLearning", "ContainerScanner", "RepositoryScanner" ],
              "JavaSettings": { "Version": "11", "Parameters": "-ea", "UnpackUserPackages": true, "UserPackagePrefixes": "com.shop" }
            }
            """;

        // Version 1.5 is accepted as older, not refused, so ReadAsync migrates it.
        Assert.False(_service.IsCurrentVersion(JObject.Parse(previousFile)));
        var settings = await ReadAsync(previousFile);

        Assert.Equal("Legacy", settings.ProjectName);
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.Java }, settings.ProgrammingLanguages);
        // The three container and repository modules fold into one.
        Assert.Equal(new[] { ScanModuleType.MachineLearning, ScanModuleType.NugetSupportEnabled }, settings.ScanModules);
        // The flat options and the Java block of the old file make the Java block; the blocks of
        // other languages stay empty.
        Assert.Equal(JavaVersions.v1_11, settings.JavaSettings.Version);
        Assert.Equal("-ea", settings.JavaSettings.Parameters);
        Assert.Equal("--old", settings.JavaSettings.CustomParameters);
        Assert.False(settings.JavaSettings.UsePublicAnalysisMethod);
        Assert.True(settings.JavaSettings.UnpackUserPackages);
        Assert.Null(settings.JavaScriptSettings);
        Assert.Null(settings.WindowsDotNetSettings);
        // Machine learning on a taint language brings the pm/taint block, from the same flat options.
        Assert.Equal("--old", settings.PmTaintSettings.CustomParameters);
        Assert.False(settings.PmTaintSettings.UsePublicAnalysisMethod);

        // A file whose module list is null converts with none.
        var withoutModules = JObject.Parse(previousFile);
        // A JSON null, not a missing key, in the module list.
        withoutModules["ScanModules"] = null;
        // Conversion turns it into an empty list rather than null.
        Assert.Empty(_service.ConvertToCurrentVersion(withoutModules).ToObject<AiprojSettingsFile>().ScanModules);
    }

    [Fact]
    public async Task BrokenFilesAreRefusedWithTheSettingsErrors()
    {
        // Fails the schema: no ScanModules, and a Java version that does not exist.
        var broken = JObject.Parse(CurrentFile);
        broken.Remove("ScanModules");
        broken["JavaSettings"]["Version"] = "9";
        var error = await Assert.ThrowsAsync<InvalidSettingsException>(() => _service.ValidateSettingsFileAsync(broken.ToString()));
        // The error message is generic; it does not name the failing properties.
        Assert.Equal("Invalid project settings", error.Message);

        // A property the current format does not hold.
        var unknown = JObject.Parse(CurrentFile);
        unknown["Colour"] = "red";
        // The schema refuses properties it does not define.
        await Assert.ThrowsAsync<InvalidSettingsException>(() => _service.ValidateSettingsFileAsync(unknown.ToString()));

        // Truncated JSON is refused as InvalidSettingsException by ParseJson itself.
        Assert.Throws<InvalidSettingsException>(() => _service.ParseJson("{ \"ProjectName\": "));
        // Unlike 1.5, the versions 1.2 and 1.8 throw from the version check instead of returning
        // false.
        Assert.Throws<InvalidProjectSettingsVersionException>(() => _service.IsCurrentVersion(JObject.Parse("{ \"Version\": \"1.2\" }")));
        Assert.Throws<InvalidProjectSettingsVersionException>(() => _service.IsCurrentVersion(JObject.Parse("{ \"Version\": \"1.8\" }")));

        // Only secrets regeneration is no scan to run.
        var onlySecrets = await ReadAsync(CurrentFile.Replace("\"MachineLearning\", \"CodePatternsAnalysis\", \"ScaNew\"", "\"SecretsRegeneration\""));
        Assert.False(_service.ValidateSettings(onlySecrets));
    }

    [Fact]
    public void SettingsFileIsFoundInTheProjectFolderOnly()
    {
        var folder = Directory.CreateTempSubdirectory("aiproj").FullName;
        try
        {
            // An empty folder gives false and a null out value.
            Assert.False(_service.TryGetAiprojFileSettingsFromDirectory(folder.AsPath(), out var missing));
            Assert.Null(missing);

            // The file is looked up under the name ".aiproj.json" directly in the given folder.
            File.WriteAllText(Path.Combine(folder, ".aiproj.json"), CurrentFile);
            Assert.True(_service.TryGetAiprojFileSettingsFromDirectory(folder.AsPath(), out var found));
            Assert.Equal("Shop", found.ProjectName);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
