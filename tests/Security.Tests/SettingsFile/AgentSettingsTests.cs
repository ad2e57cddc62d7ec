/*
 * Checks the agent's handling of the project settings file. ConverterComposer accepts text already
 * in the current format and refuses other text. The mapped ScanSettings gets .NET solution paths
 * checked against a real scan target folder.
 */
using System.IO;
using AI.Common.PathUtils;
using AI.Domain.Exceptions;
using AI.Domain.SettingsFile;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.ScanAgent.Common.Helpers;
using AI.ScanAgent.Common.Services;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests.SettingsFile;

public class AgentSettingsTests
{
    /// <summary>
    /// A current-format file with a relative solution path, which the validator resolves inside the
    /// scan target.
    /// </summary>
    private const string File = """
        {
          "ProjectName": "Shop",
          "ProgrammingLanguages": [ "NetCsharpVB" ],
          "ScanModules": [ "MachineLearning", "ConfigurationFlawsAnalysis" ],
          "WindowsDotNetSettings": { "ProjectType": "SolutionFile", "SolutionFile": "./src/Shop.sln" }
        }
        """;

    [Fact]
    public void ConverterComposerPassesTheCurrentFormatAndRefusesTheRest()
    {
        var composer = new ConverterComposer(new AiprojConverter(NullLogger.Instance));

        // Assert.Same shows current-format text comes back as the same string instance,
        // unconverted.
        Assert.Same(File, composer.ConvertToAiproj(File));
        // Renaming the ProjectName key is enough for the text to be refused.
        var error = Assert.Throws<InvalidSettingsException>(() => composer.ConvertToAiproj(File.Replace("\"ProjectName\"", "\"Name\"")));
        Assert.Equal("Invalid project settings", error.Message);
    }

    [Fact]
    public void DotNetPathsOfTheFileAreCheckedAgainstTheScanTarget()
    {
        var scanSettings = AiprojSettingsFileMapper.Create().Map<ScanSettings>(JsonConvert.DeserializeObject<AiprojSettingsFile>(File));
        // MachineLearning and ConfigurationFlawsAnalysis together map to the combined Taint and
        // Inspector flags.
        Assert.Equal(ScanAppType.Taint | ScanAppType.Inspector, scanSettings.CommonSettings.ScanAppType);

        var target = Directory.CreateTempSubdirectory("target").FullName;
        try
        {
            var error = Assert.Throws<InvalidSettingsException>(() => ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(scanSettings, target.AsPath()));
            // "./src/Shop.sln" is reported without the "./" and with the platform's separator,
            // from Path.Combine.
            Assert.Equal($"Solution file not exists: {Path.Combine("src", "Shop.sln")}", error.Message);

            Directory.CreateDirectory(Path.Combine(target, "src"));
            System.IO.File.WriteAllText(Path.Combine(target, "src", "Shop.sln"), "");
            ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(scanSettings, target.AsPath());

            // An absolute solution path is refused even though the file now exists. The message
            // names the SolutionFile property rather than the path.
            scanSettings.DotNetSettings.SolutionFile = Path.Combine(target, "src", "Shop.sln");
            error = Assert.Throws<InvalidSettingsException>(() => ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(scanSettings, target.AsPath()));
            Assert.Equal("Absolute path for solution file not supported: SolutionFile", error.Message);
        }
        finally
        {
            // Recursive delete in finally removes the temp target even when an assertion fails.
            Directory.Delete(target, true);
        }
    }
}
