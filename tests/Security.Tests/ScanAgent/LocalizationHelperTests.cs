/*
 * Checks that localization keys for programming languages, issue levels and scan stages resolve in
 * the English strings of AppLocalization. It also pins a few keys and values. Stage keys come from
 * a ScanProgress built around each stage, so sub-stage text can change the key.
 */
using AI.Domain.Issue;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using AI.Localization;
using AI.ScanAgent.Common.Helpers;
using Messages.DataContracts;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Security.Tests.ScanAgent;

public class LocalizationHelperTests
{
    [Fact]
    public void EveryKeyTheAgentShowsHasAnEnglishString()
    {
        ILocalization localization = new AppLocalization(NullLogger.Instance);
        // Keys are gathered from every value of all three enums, and the literal "Unknown" is left
        // out of the check.
        var keys = Enum.GetValues<ProgrammingLanguage>().Select(x => x.GetLocalizationKey())
            .Concat(Enum.GetValues<IssueLevel>().Select(LocalizationHelper.GetLocalizationKey))
            .Concat(Enum.GetValues<Stage>().Select(x => LocalizationHelper.GetLocalizationKey(new ScanProgress(x))))
            .Where(x => x != "Unknown");

        Assert.All(keys, key => Assert.DoesNotContain('\uA71D', localization.GetValue(key)));
        Assert.Equal("Scanning", localization.GetValue(LocalizationHelper.GetLocalizationKey(new ScanProgress(Stage.Scanning))));
        // A Precheck progress whose sub-stage is not a listed name still maps to the preparation
        // key.
        Assert.Equal("SCAN_RESULT_PROGRESS_STATE__TEXT__PREPARATION", LocalizationHelper.GetLocalizationKey(new ScanProgress(Stage.Precheck, "Unlisted", 0)));
        // A Preparation progress with the sub-stage "RestoreScanData" gets that sub-stage's own
        // key rather than the plain preparation key.
        Assert.Equal("SCAN_RESULT_PROGRESS_STATE__TEXT__INITIALIZE_RESTORE_SCAN_DATA", LocalizationHelper.GetLocalizationKey(new ScanProgress(Stage.Preparation, "RestoreScanData", 0)));
    }
}
