/*
 * Maps domain values (programming languages, scan progress stages and issue levels) to string keys
 * that name localized display texts. Three overloads share the name GetLocalizationKey, and only
 * the one for languages is an extension method. Each is a single switch expression with no shared
 * state, so the overloads can be called in any order. The fallbacks differ: a language with no arm
 * of its own gets the "none" key, while an unmatched stage or issue level gets the literal text
 * "Unknown".
 */
using AI.Domain.Issue;
using AI.Domain.Scan;
using AI.Domain.Scan.Enums;
using Messages.DataContracts;
using Messages.DataContracts.PmTaint;

namespace AI.ScanAgent.Common.Helpers;

/// <summary>
/// Class for working with localization
/// </summary>
public static class LocalizationHelper
{
    /// <summary>
    /// Returns the localized key of the item
    /// </summary>
    /// <param name="language">The item for which the localized key is obtained</param>
    public static string GetLocalizationKey(this ProgrammingLanguage language)
    {
        // Several members share one key. CSharp and JsaDotNetCSharp both give the C# key.
        // NotSpecified, SourceCode, Dockerfile, Yaml and KotlinGradle give the same "none" key as
        // the discard arm, so any member without an arm of its own is also shown as none. For
        // example, Kotlin gives ..._KOTLIN, but KotlinGradle gives ..._NONE.
        return language switch
        {
            ProgrammingLanguage.DotNet => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_DOT_NET",
            ProgrammingLanguage.Php => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PHP",
            ProgrammingLanguage.Java => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_JAVA",
            ProgrammingLanguage.JavaScript => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_JAVA_SCRIPT",
            ProgrammingLanguage.PlSql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PL_SQL",
            ProgrammingLanguage.TSql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_T_SQL",
            ProgrammingLanguage.MySql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_MY_SQL",
            ProgrammingLanguage.C => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_C",
            ProgrammingLanguage.CPlusPlus => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_C_PLUS_PLUS",
            ProgrammingLanguage.ObjectiveC => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_OBJECTIVE_C",
            ProgrammingLanguage.Swift => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_SWIFT",
            ProgrammingLanguage.Python => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PYTHON",
            ProgrammingLanguage.CSharp or ProgrammingLanguage.JsaDotNetCSharp => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_CSHARP",
            ProgrammingLanguage.VbNet => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_VB",
            ProgrammingLanguage.Go => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_GO",
            ProgrammingLanguage.Kotlin => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_KOTLIN",
            ProgrammingLanguage.NotSpecified or ProgrammingLanguage.SourceCode or ProgrammingLanguage.Dockerfile or ProgrammingLanguage.Yaml or ProgrammingLanguage.KotlinGradle => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_NONE",
            _ => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_NONE"
        };
    }

    /// <summary>
    /// Returns the localized key of the scan progress stage
    /// </summary>
    /// <param name="scanProgress">The item for which the localized key is obtained</param>
    public static string GetLocalizationKey(ScanProgress scanProgress)
    {
        // Arms are tested from top to bottom, so each guarded arm (when SubStage == ...) must come
        // before the unguarded arm for the same Stage, or its guard could never match. SubStage is
        // compared ordinally and is case-sensitive. For example, Preparation with
        // "RestoreScanData" gives ..._INITIALIZE_RESTORE_SCAN_DATA, and any other SubStage, null
        // included, gives ..._INITIALIZING. In the Precheck sub-switch, two spellings map to the
        // downloading-dependencies key, and an unlisted substage falls back to the ..._PREPARATION
        // key. Only the outer discard yields null, which ?? turns into "Unknown". A null
        // scanProgress throws NullReferenceException when .Stage is read.
        return scanProgress.Stage switch
        {
            Stage.Analyzing when scanProgress.SubStage == "Project Preparation" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PREPARATION",
            Stage.Analyzing => "SCAN_RESULT_PROGRESS_STATE__TEXT__PROJECT_STRUCTURE_ANALYSIS",
            Stage.Preparation when scanProgress.SubStage == "RestoreScanData" => "SCAN_RESULT_PROGRESS_STATE__TEXT__INITIALIZE_RESTORE_SCAN_DATA",
            Stage.Preparation => "SCAN_RESULT_PROGRESS_STATE__TEXT__INITIALIZING",
            Stage.Precheck => scanProgress.SubStage switch
            {
                "DownloadingDependencies" or "DependenciesDownloading" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_DOWNLOADING_DEPENDENCIES",
                "UserPackagesPreprocessing" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_USER_PACKAGES_PREPROCESSING",
                "UserPackagesDetecting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_USER_PACKAGES_DETECTING",
                "JspDecompiling" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_JSP_DECOMPILING",
                "Preprocessing" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_PREPROCESSING",
                "Instrumenting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_INSTRUMENTING",
                "Decompiling" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_DECOMPILING",
                "MissingPackagesDetecting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_MISSING_PACKAGES_DETECTING",
                "CodeModelGeneration" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_CODE_MODEL_GENERATION",
                "Building" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_BUILDING",
                _ => "SCAN_RESULT_PROGRESS_STATE__TEXT__PREPARATION"
            },
            Stage.Scanning => "SCAN_RESULT_PROGRESS_STATE__TEXT__SCANNING",
            Stage.Finalize when scanProgress.SubStage == "StoringResults" => "SCAN_RESULT_PROGRESS_STATE__TEXT__FINALIZE_STORING_RESULTS",
            Stage.Finalize => "SCAN_RESULT_PROGRESS_STATE__TEXT__FINALIZE",
            Stage.Completed => "SCAN_RESULT_PROGRESS_STATE__TEXT__COMPLETED",
            Stage.CompletedWithError => "SCAN_RESULT_PROGRESS_STATE__TEXT__COMPLETED_WITH_ERRORS",
            Stage.Failed => "SCAN_RESULT_PROGRESS_STATE__TEXT__INCOMPLETED",
            Stage.InQueued => "SCAN_RESULT_PROGRESS_STATE_COMMON__TEXT__IN_QUEUED",
            Stage.AutoCheck => "SCAN_RESULT_PROGRESS_STATE__TEXT__AUTOCHECK",
            _ => null
        } ?? "Unknown";
    }

    /// <summary>
    /// Returns the localized key of the issue level
    /// </summary>
    /// <param name="issueLevel">The item for which the localized key is obtained</param>
    public static string GetLocalizationKey(IssueLevel issueLevel)
    {
        // Each of the five named levels has its own key; any other value, such as an integer cast
        // to IssueLevel, gives "Unknown".
        return issueLevel switch
        {
            IssueLevel.Potential => "REPORT__TEXT__VULNERABILITY_LEVEL_POTENTIAL",
            IssueLevel.Medium => "REPORT__TEXT__VULNERABILITY_LEVEL_MEDIUM",
            IssueLevel.Low => "REPORT__TEXT__VULNERABILITY_LEVEL_LOW",
            IssueLevel.High => "REPORT__TEXT__VULNERABILITY_LEVEL_HIGH",
            IssueLevel.None => "REPORT__TEXT__VULNERABILITY_LEVEL_NONE",
            _ => "Unknown"
        };
    }
}
