/*
 * Defines the scan error envelope and the payload classes that can sit inside it. ScanErrorModel
 * carries the common fields (ids, level, message, criticality), an errorType string, and an Error
 * property typed as the abstract ErrorBaseModel. Each concrete payload derives from ErrorBaseModel
 * and adds only the JSON fields its error kind needs; many add none. On first use,
 * ScanErrorModel's static constructor indexes every concrete ErrorBaseModel subclass in the
 * assembly by class name, so ScanErrorModelConverter can turn errorType plus "Model" back into a
 * class when reading JSON.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using Messages.Converters;
using Messages.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Contracts.Model
{
    /// <summary>
    /// Payload with no fields: the error kind is carried only by the class name, which must equal
    /// the errorType value plus "Model" for reading to find it. The other empty classes below work
    /// the same way.
    /// </summary>
    public class AuthFailedModel : ErrorBaseModel
    {
    }

    public class CanNotCreateProjectErrorModel : ErrorBaseModel
    {
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }
    }

    public class CanNotCreateSolutionModel : ErrorBaseModel
    {
    }

    /// <summary>
    /// Carries three plain strings under the keys type, firstDeclaration and secondDeclaration;
    /// none of them is parsed or checked.
    /// </summary>
    public class ClassDeclarationCollisionModel : ErrorBaseModel
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("firstDeclaration")]
        public string FirstDeclaration { get; set; }

        [JsonProperty("secondDeclaration")]
        public string SecondDeclaration { get; set; }
    }

    public class ComposerErrorModel : ErrorBaseModel
    {
    }

    public class ConfigFormatErrorModel : ErrorBaseModel
    {
    }

    public class ConfigurationErrorModel : ErrorBaseModel
    {
    }

    public class ConnectionErrorModel : ErrorBaseModel
    {
    }

    public class ConnectionFailedModel : ErrorBaseModel
    {
    }

    public class ConnectionTimeoutModel : ErrorBaseModel
    {
    }

    public class ContinuationIncrementalScanInvalidModel : ErrorBaseModel
    {
    }

    /// <summary>
    /// Both fields are optional in JSON: a missing exitCode reads as 0 and a missing coreType as
    /// null, so an exit code of 0 looks the same as no exit code.
    /// </summary>
    public class CoreCrushedErrorModel : ErrorBaseModel
    {
        [JsonProperty("exitCode")]
        public int ExitCode { get; set; }

        [JsonProperty("coreType")]
        public string CoreType { get; set; }
    }

    public class CoreNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("expectedPath")]
        public string ExpectedPath { get; set; }
    }

    public class CoreRestartExhaustedModel : ErrorBaseModel
    {
        /// <summary>
        /// Written as the enum member name; reading accepts either the name or the number.
        /// </summary>
        [JsonProperty("appType"), JsonConverter(typeof(StringEnumConverter))]
        public Messages.DataContracts.Enums.ScanAppType AppType { get; set; }
    }

    public class CustomRulesFormatErrorModel : ErrorBaseModel
    {
    }

    public class DownloadLimitExceededModel : ErrorBaseModel
    {
    }

    public class EmergencyErrorModel : ErrorBaseModel
    {
    }

    public class EncodingErrorModel : ErrorBaseModel
    {
    }

    public class EntryPointScanErrorModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    /// <summary>
    /// Abstract and empty, it only marks payload types and serves as the declared type of
    /// ScanErrorModel.Error. Because it cannot be instantiated, a serializer cannot build that
    /// property without being told the concrete class.
    /// </summary>
    public abstract class ErrorBaseModel
    {
    }

    public class ErrorWhileDecompilingModel : ErrorBaseModel
    {
        [JsonProperty("fileToDecompile")]
        public string FileToDecompile { get; set; }
    }

    public class FileNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// File is the only property in this class whose C# name differs from its JSON key
        /// fileName; Line and Column read as 0 when absent.
        /// </summary>
        [JsonProperty("fileName")]
        public string File { get; set; }

        [JsonProperty("line")]
        public int Line { get; set; }

        [JsonProperty("column")]
        public int Column { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public class FileNotFoundNetCoreErrorModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class FileNotIncludedInAnyProjectModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class FileOperationErrorModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class IncompatibleStartupParametersModel : ErrorBaseModel
    {
        [JsonProperty("parameters")]
        public string Parameters { get; set; }
    }

    public class IncorrectStartupParameterModel : ErrorBaseModel
    {
        [JsonProperty("parameter")]
        public string Parameter { get; set; }
    }

    public class InsufficientMemoryModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class InvalidCacheModel : ErrorBaseModel
    {
    }

    public class InvalidResultProtocolVersionModel : ErrorBaseModel
    {
        /// <summary>
        /// Both versions are kept as strings, so reading checks no version format.
        /// </summary>
        [JsonProperty("requestedVersion")]
        public string RequestedVersion { get; set; }

        [JsonProperty("versionUsedInstead")]
        public string VersionUsedInstead { get; set; }
    }

    public class InvalidTargetModel : ErrorBaseModel
    {
    }

    public class JavaVersionErrorModel : ErrorBaseModel
    {
        /// <summary>
        /// All five fields are plain strings read without any format check.
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("expected")]
        public string Expected { get; set; }

        [JsonProperty("expectedResult")]
        public string ExpectedResult { get; set; }
    }

    public class JdkNotFoundModel : ErrorBaseModel
    {
        [JsonProperty("expectedPath")]
        public string ExpectedPath { get; set; }

        [JsonProperty("expectedVersion")]
        public string ExpectedVersion { get; set; }

        [JsonProperty("expectedVersionResult")]
        public string ExpectedVersionResult { get; set; }
    }

    public class LanguageLevelErrorModel : ErrorBaseModel
    {
        [JsonProperty("unsupportedLanguageLevel")]
        public string UnsupportedLanguageLevel { get; set; }
    }

    public class MavenErrorModel : ErrorBaseModel
    {
    }

    public class MissingLocationModel : ErrorBaseModel
    {
    }

    public class ModeOptionsCollisionModel : ErrorBaseModel
    {
    }

    public class MsBuildToolsNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }

    public class MultipleSolutionsFoundErrorModel : ErrorBaseModel
    {
    }

    public class NonFileSystemReferenceErrorModel : ErrorBaseModel
    {
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }

        [JsonProperty("schema")]
        public string Schema { get; set; }
    }

    public class NoResourceToScanInAppDirModel : ErrorBaseModel
    {
        [JsonProperty("resourceToScan")]
        public string ResourceToScan { get; set; }

        [JsonProperty("appDir")]
        public string AppDir { get; set; }

        [JsonProperty("appDirResult")]
        public string AppDirResult { get; set; }
    }

    public class NotFoundDependencyModel : ErrorBaseModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    public class NotFoundPackageModel : ErrorBaseModel
    {
        [JsonProperty("package")]
        public string Package { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class NotFoundUserPackageWithSpecifiedPrefixModel : ErrorBaseModel
    {
        [JsonProperty("prefix")]
        public string Prefix { get; set; }
    }

    public class NpmExecutionErrorModel : ErrorBaseModel
    {
    }

    public class NugetExecutionErrorModel : ErrorBaseModel
    {
    }

    public class ParseParametersErrorModel : ErrorBaseModel
    {
    }

    public class PatternErrorModel : ErrorBaseModel
    {
        /// <summary>
        /// Line and Column are ints that read as 0 when absent, so a real position 0 and a missing
        /// one cannot be told apart.
        /// </summary>
        [JsonProperty("line")]
        public int Line { get; set; }

        [JsonProperty("column")]
        public int Column { get; set; }
    }

    public class PrecheckBeforePreprocessingModel : ErrorBaseModel
    {
    }

    public class PreprocessingTimeoutErrorModel : ErrorBaseModel
    {
    }

    public class ProjectFileNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class ProjectLoadingErrorModel : ErrorBaseModel
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class ProxyErrorModel : ErrorBaseModel
    {
    }

    public class PythonErrorModel : ErrorBaseModel
    {
    }

    public class RedirectFailedModel : ErrorBaseModel
    {
    }

    public class RedirectFilteredModel : ErrorBaseModel
    {
    }

    public class RedirectLimitExceededModel : ErrorBaseModel
    {
    }

    public class RequestFilteredNoneModel : ErrorBaseModel
    {
    }

    public class ScanAgentErrorModel : ErrorBaseModel
    {
        [JsonProperty("exitCode")]
        public int ExitCode { get; set; }
    }

    /// <summary>
    /// This class and ScanTimeoutModel have the same shape but are separate entries in SealedHeirs:
    /// errorType "ScanTimeoutError" selects this class and "ScanTimeout" selects the next one.
    /// </summary>
    public class ScanTimeoutErrorModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class ScanTimeoutModel : ErrorBaseModel
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }

    public class SolutionFileNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class SolutionLoadingErrorModel : ErrorBaseModel
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class SourceDirectoryNotFoundModel : ErrorBaseModel
    {
    }

    public class SyntaxErrorModel : ErrorBaseModel
    {
        [JsonProperty("line")]
        public int Line { get; set; }

        [JsonProperty("column")]
        public int Column { get; set; }

        /// <summary>
        /// Adds the actual and expected values as strings alongside the position.
        /// </summary>
        [JsonProperty("actualValue")]
        public string ActualValue { get; set; }

        [JsonProperty("expectedValue")]
        public string ExpectedValue { get; set; }
    }

    public class UnknownErrorModel : ErrorBaseModel
    {
    }

    public class UnknownRequestErrorModel : ErrorBaseModel
    {
    }

    public class UnpackNameCollisionModel : ErrorBaseModel
    {
        [JsonProperty("pathToJavaArchive")]
        public string PathToJavaArchive { get; set; }

        [JsonProperty("unpackedDir")]
        public string UnpackedDir { get; set; }
    }

    public class WebInfNotFoundModel : ErrorBaseModel
    {
        [JsonProperty("fileToDecompile")]
        public string FileToDecompile { get; set; }

        [JsonProperty("pathForWebInf")]
        public string PathForWebInf { get; set; }
    }

    public class WebSiteDirectoryNotFoundErrorModel : ErrorBaseModel
    {
        [JsonProperty("path")]
        public string Path { get; set; }
    }

    public class WrongScanSettingsErrorModel : ErrorBaseModel
    {
    }

    public class YaraCompilationErrorModel : ErrorBaseModel
    {
        /// <summary>
        /// Read from a JSON array of strings; when compilationErrors is absent, the property stays
        /// null rather than empty.
        /// </summary>
        [JsonProperty("compilationErrors")]
        public IReadOnlyCollection<string> CompilationErrors { get; set; }
    }

    /// <summary>
    /// Envelope for one scan error; the JsonConverter attribute routes its reading and writing
    /// through ScanErrorModelConverter.
    /// </summary>
    [JsonConverter(typeof(ScanErrorModelConverter))]
    public class ScanErrorModel
    {
        /// <summary>
        /// Runs once, before the class is first used. It collects every non-abstract class in
        /// ErrorBaseModel's assembly that derives from it, directly or indirectly, keyed by simple
        /// class name; for example "SyntaxErrorModel" maps to typeof(SyntaxErrorModel). Keys are
        /// compared case-sensitively. Two such classes with the same simple name in different
        /// namespaces would make ToDictionary throw, and type initialization would fail.
        /// </summary>
        static ScanErrorModel()
        {
            SealedHeirs = typeof(ErrorBaseModel).Assembly.GetTypes().Where(x => x.IsClass && !x.IsAbstract && x.IsSubclassOf(typeof(ErrorBaseModel)))
                .ToDictionary(x => x.Name, x => x);
        }

        /// <summary>
        /// Declared as the abstract base. After reading, it holds an instance of the class named by
        /// ErrorType; on writing, the fields of that concrete instance are emitted.
        /// </summary>
        [JsonProperty("error")]
        public ErrorBaseModel Error { get; set; }

        /// <summary>
        /// Not derived from Error. Whoever builds the model must set it to the payload class name
        /// without the "Model" suffix, for example "ScanTimeout" for a ScanTimeoutModel; otherwise
        /// the JSON cannot be read back into the right class.
        /// </summary>
        [JsonProperty("errorType")]
        public string ErrorType { get; set; }

        /// <summary>
        /// Id and ScanResultId are separate Guids; a missing one reads as Guid.Empty.
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("isCritical")]
        public bool IsCritical { get; set; }

        [JsonProperty("level"), JsonConverter(typeof(StringEnumConverter))]
        public ErrorLevel Level { get; set; }

        /// <summary>
        /// Only Message among these properties goes through EscapeNullByteConverter.
        /// </summary>
        [JsonProperty("message"), JsonConverter(typeof(EscapeNullByteConverter))]
        public string Message { get; set; }

        [JsonProperty("scanResultId")]
        public Guid ScanResultId { get; set; }

        /// <summary>
        /// Filled once by the static constructor and read-only afterwards; it is internal so the
        /// converter can resolve payload classes by name.
        /// </summary>
        internal static IReadOnlyDictionary<string, Type> SealedHeirs { get; }
    }
}
