/*
 * Maps a scan error name to a localization key and returns the text that the given ILocalization
 * produces for that key. The switch expression is the whole lookup. Names with their own message
 * resolve to a specific key, and a large group of other known names resolve to an empty key. Any
 * other name throws ArgumentException before the localization is consulted.
 */
using AI.Localization.Contracts;

namespace AI.Localization;

/// <summary>ILocalization extensions.</summary>
public static class LocalizationExtension
{
  /// <summary>Gets the localized value by key.</summary>
  /// <param name="localization">The localization.</param>
  /// <param name="value">The value name.</param>
  /// <returns>The localized value.</returns>
  /// <exception cref="ArgumentException">Thrown if key is not found.</exception>
  public static string GetScanErrorMessageLocalization(this ILocalization localization, string value)
  {
    // Matching is exact and case-sensitive: "InvalidCache" gives
    // "SCAN_ERRORS__TEXT__INVALID_CACHE_ERROR_MESSAGE", while "invalidcache" or null falls to the
    // discard arm and throws. A new error name needs an arm here, either with its own key or in
    // the string.Empty group, or callers get an exception.
    var key = value switch
    {
      "CustomRulesFormatError" => "SCAN_ERRORS__TEXT__CUSTOM_RULES_FORMAT_ERROR_MESSAGE",
      "FileNotFoundError" => "SCAN_ERRORS__TEXT__FILE_NOT_FOUND_ERROR_MESSAGE",
      "InvalidCache" => "SCAN_ERRORS__TEXT__INVALID_CACHE_ERROR_MESSAGE",
      "MsBuildToolsNotFoundError" => "SCAN_ERRORS__TEXT__MS_BUILD_TOOLS_NOT_FOUND_ERROR_MESSAGE",
      "NoResourceToScanInAppDir" => "SCAN_ERRORS__TEXT__NO_RESOURCE_TO_SCAN_IN_APP_DIR_ERROR_MESSAGE",
      "NotFoundUserPackageWithSpecifiedPrefix" => "SCAN_ERRORS__TEXT__NOT_FOUND_USER_PACKAGE_WITH_SPECIFIED_PREFIX_ERROR_MESSAGE",
      "CoreCrushedError" => "SCAN_ERRORS__TEXT__CORE_CRUSHED_ERROR_MESSAGE",
      "PackagesRestoreError" => "SCAN_ERRORS__TEXT__PACKAGES_RESTORE_ERROR_MESSAGE",
      "UnavailableDownloadDependency" => "SCAN_ERRORS__TEXT__UNAVAILABLE_DOWNLOAD_DEPENDENCY_DESCRIPTION",
      "NotExistDependenciesPath" => "SCAN_ERRORS__TEXT__DEPENDENCIES_PATH_NOT_EXIST_DESCRIPTION",
      "WrongDependenciesPath" => "SCAN_ERRORS__TEXT__DEPENDENCIES_WRONG_PATH_DESCRIPTION",
      "ScanGlobalTimeoutError" => "SCAN_ERRORS__TEXT__SCAN_GLOBAL_TIMEOUT_ERROR",
      "WrongScanSettingsError" or "ConfigFormatError" or "ConnectionTimeout" or "NpmExecutionError" or "CoreNotFound" or
        "PatternError" or "UnknownError" or "ClassDeclarationCollision" or "IncorrectStartupParameter" or
        "PreprocessingTimeoutError" or "SolutionFileNotFoundError" or "CanNotCreateProjectError" or "FileNotFoundNetCoreError" or
        "ProjectFileNotFoundError" or "ConnectionFailed" or "JavaVersionError" or "ScanTimeoutError" or "CanNotCreateSolution" or "CoreRestartExhausted" or
        "ModeOptionsCollision" or "ParseParametersError" or "SolutionLoadingError" or "YaraCompilationError" or "IncompatibleStartupParameters" or "JavaScriptAnalyzersSetUpError" or
        "WebSiteDirectoryNotFoundError" or "DownloadLimitExceeded" or "ErrorWhileDecompiling" or "RedirectLimitExceeded" or "AuthFailed" or "MavenError" or "ProxyError" or "ComposerError" or
        "EncodingError" or "InvalidTarget" or "ConfigurationError" or "FileOperationError" or "InsufficientMemory" or "LanguageLevelError" or "NotFoundDependency" or "ConnectionError" or "MissingLocation" or "NotFoundPackage" or
        "ContinuationIncrementalScanInvalid" or "EmergencyError" or "RedirectFailed" or "WebInfNotFound" or "ScanAgentError" or "EntryPointScanError" or "NugetExecutionError" or "ProjectLoadingError" or "UnknownRequestError" or
        "UnpackNameCollision" or "FileNotIncludedInAnyProject" or "MultipleSolutionsFoundError" or "NonFileSystemReferenceError" or "PrecheckBeforePreprocessing" or "InvalidResultProtocolVersion" or "JavaArgumentsValidationError" or
        "JdkNotFound" or "PythonError" or "ScanTimeout" or "SyntaxError" or "SourceDirectoryNotFound" => string.Empty,
      _ => throw new ArgumentException($"Can't find localization for \"{value}\" error")
    };

    // The result depends on the instance passed in. EmptyLocalization returns the key unchanged,
    // so there a grouped name yields an empty string and a mapped name yields its key text.
    return localization.GetValue(key);
  }
}
