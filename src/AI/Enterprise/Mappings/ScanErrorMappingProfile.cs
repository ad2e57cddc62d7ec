/*
 * Registers AutoMapper maps between the scan error contracts and the Enterprise error models, so
 * an error can be converted from message to model and, for most pairs, back again. Most pairs are
 * mapped by matching member names. Where a contract type is built through a constructor, the
 * reversed map supplies that constructor call. The final base-type maps with IncludeAllDerived let
 * a mapping requested for the base types reach the specific pair for each concrete error.
 */
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using AutoMapper;
using Messages.DataContracts.Errors;
using Messages.DataContracts.Errors.Abstract;
using Messages.DataContracts.ScanError.Abstract;
using AI.Enterprise.Models.Scan.Error;

namespace AI.Enterprise.Mappings
{
    /// <summary>
    /// Holds no state; the configuration that adds this profile receives every map declared by
    /// MapScanError through the constructor.
    /// </summary>
    public class ScanErrorMappingProfile : Profile
    {
        public ScanErrorMappingProfile()
        {
            MapScanError();
        }

        /// <summary>
        /// Each CreateMap call adds one source-to-destination map, and ReverseMap adds the opposite
        /// direction, matching members by name. A property added to only one side of a pair
        /// therefore has no counterpart to copy from.
        /// </summary>
        private void MapScanError()
        {
            CreateMap<AuthFailed, AuthFailedModel>().ReverseMap();

            CreateMap<CanNotCreateProjectError, CanNotCreateProjectErrorModel>().ReverseMap();

            CreateMap<CanNotCreateSolution, CanNotCreateSolutionModel>().ReverseMap();

            CreateMap<ClassDeclarationCollision, ClassDeclarationCollisionModel>().ReverseMap();

            CreateMap<ComposerError, ComposerErrorModel>().ReverseMap();

            CreateMap<ConfigFormatError, ConfigFormatErrorModel>().ReverseMap();

            CreateMap<ConfigurationError, ConfigurationErrorModel>().ReverseMap();

            CreateMap<ConnectionError, ConnectionErrorModel>().ReverseMap();

            CreateMap<ConnectionFailed, ConnectionFailedModel>().ReverseMap();

            CreateMap<ConnectionTimeout, ConnectionTimeoutModel>().ReverseMap();

            CreateMap<ContinuationIncrementalScanInvalid, ContinuationIncrementalScanInvalidModel>().ReverseMap();

            // ConstructUsing on the reversed map controls how a CoreCrushedError is built from the
            // model. ExitCode and CoreType are passed to its constructor, and the remaining
            // settable members are then filled by name matching.
            CreateMap<CoreCrushedError, CoreCrushedErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new CoreCrushedError(p.ExitCode, p.CoreType));

            CreateMap<CoreNotFound, CoreNotFoundErrorModel>().ReverseMap();

            CreateMap<CoreRestartExhausted, CoreRestartExhaustedModel>().ReverseMap();

            // No model values are passed into the constructor here; all four arguments are fixed
            // at 0. Any data in the rebuilt error comes from the member mapping that runs after
            // construction.
            CreateMap<CustomRulesFormatError, CustomRulesFormatErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new CustomRulesFormatError(0, 0, 0, 0));

            CreateMap<DNSResolvingError, DNSResolvingErrorModel>().ReverseMap();

            CreateMap<DownloadLimitExceeded, DownloadLimitExceededModel>().ReverseMap();

            CreateMap<EmergencyError, EmergencyErrorModel>().ReverseMap();

            // Both constructor arguments are null, so the rebuilt error gets its content only from
            // member mapping after construction.
            CreateMap<EncodingError, EncodingErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new EncodingError(null, null));

            CreateMap<EntryPointScanError, EntryPointScanErrorModel>().ReverseMap();

            CreateMap<ErrorWhileDecompiling, ErrorWhileDecompilingModel>().ReverseMap();

            CreateMap<FileNotFoundError, FileNotFoundErrorModel>()
                .ForMember(p => p.Line, opt => opt.MapFrom(src => src.BeginLine))
                .ForMember(p => p.Column, opt => opt.MapFrom(src => src.BeginColumn))
                .ReverseMap()
                .ConstructUsing(p => new FileNotFoundError(p.Value, p.File, p.Line, 0, p.Column, 0, p.Message));

            CreateMap<FileNotFoundNetCoreError, FileNotFoundNetCoreErrorModel>().ReverseMap();

            CreateMap<FileNotIncludedInAnyProject, FileNotIncludedInAnyProjectModel>().ReverseMap();

            CreateMap<FileOperationError, FileOperationErrorModel>().ReverseMap();

            CreateMap<IncompatibleStartupParameters, IncompatibleStartupParametersModel>().ReverseMap();

            CreateMap<IncorrectStartupParameter, IncorrectStartupParameterModel>().ReverseMap();

            CreateMap<InsufficientMemory, InsufficientMemoryModel>().ReverseMap();

            CreateMap<InvalidCache, InvalidCacheModel>().ReverseMap();

            CreateMap<InvalidResultProtocolVersion, InvalidResultProtocolVersionModel>().ReverseMap();

            CreateMap<InvalidTarget, InvalidTargetModel>().ReverseMap();

            CreateMap<JavaArgumentsValidationError, JavaArgumentsValidationErrorModel>().ReverseMap();

            CreateMap<UnavailableDownloadDependency, UnavailableDownloadDependencyModel>().ReverseMap();

            CreateMap<NotExistDependenciesPath, NotExistDependenciesPathModel>().ReverseMap();

            // There is no ReverseMap here, so only contract-to-model conversion is configured for
            // this pair, and a WrongDependenciesPathModel has no map of its own back to the
            // contract.
            CreateMap<WrongDependenciesPath, WrongDependenciesPathModel>();

            CreateMap<JavaScriptAnalyzersSetUpError, JavaScriptAnalyzersSetUpErrorModel>().ReverseMap();

            CreateMap<JavaVersionError, JavaVersionErrorModel>().ReverseMap();

            CreateMap<JdkNotFound, JdkNotFoundModel>().ReverseMap();

            // The first constructor argument is null; only UnsupportedLanguageLevel is taken from
            // the model.
            CreateMap<LanguageLevelError, LanguageLevelErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new LanguageLevelError(null, p.UnsupportedLanguageLevel));

            CreateMap<MavenError, MavenErrorModel>().ReverseMap();

            CreateMap<MissingLocation, MissingLocationModel>().ReverseMap();

            CreateMap<ModeOptionsCollision, ModeOptionsCollisionModel>().ReverseMap();

            CreateMap<MsBuildToolsNotFoundError, MsBuildToolsNotFoundErrorModel>().ReverseMap();

            CreateMap<MultipleSolutionsFoundError, MultipleSolutionsFoundErrorModel>().ReverseMap();

            CreateMap<NoResourceToScanInAppDir, NoResourceToScanInAppDirModel>().ReverseMap();

            CreateMap<NonFileSystemReferenceError, NonFileSystemReferenceErrorModel>().ReverseMap();

            CreateMap<NotFoundDependency, NotFoundDependencyModel>().ReverseMap();

            CreateMap<NotFoundPackage, NotFoundPackageModel>().ReverseMap();

            CreateMap<NotFoundUserPackageWithSpecifiedPrefix, NotFoundUserPackageWithSpecifiedPrefixModel>().ReverseMap();

            CreateMap<NpmExecutionError, NpmExecutionErrorModel>().ReverseMap();

            CreateMap<NugetExecutionError, NugetExecutionErrorModel>().ReverseMap();

            CreateMap<ParseParametersError, ParseParametersErrorModel>().ReverseMap();
            
            // Only Line and Column reach the constructor, in its third and fourth positions; the
            // other arguments are null or 0.
            CreateMap<PatternError, PatternErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new PatternError(null, null, p.Line, p.Column, 0, 0, null));

            CreateMap<PackagesRestoreError, PackagesRestoreErrorModel>().ReverseMap();

            CreateMap<PrecheckBeforePreprocessing, PrecheckBeforePreprocessingModel>().ReverseMap();

            CreateMap<PreprocessingTimeoutError, PreprocessingTimeoutErrorModel>().ReverseMap();

            CreateMap<ProjectFileNotFoundError, ProjectFileNotFoundErrorModel>().ReverseMap();

            CreateMap<ProjectLoadingError, ProjectLoadingErrorModel>().ReverseMap();

            CreateMap<ProxyError, ProxyErrorModel>().ReverseMap();

            CreateMap<PygrepCustomRulesNotExistError, PygrepCustomRulesNotExistErrorModel>().ReverseMap();

            CreateMap<PygrepCustomRulesWrongPathError, PygrepCustomRulesWrongPathErrorModel>().ReverseMap();

            CreateMap<PythonError, PythonErrorModel>().ReverseMap();

            CreateMap<RedirectFailed, RedirectFailedModel>().ReverseMap();

            CreateMap<RedirectLimitExceeded, RedirectLimitExceededModel>().ReverseMap();

            CreateMap<ScanAgentError, ScanAgentErrorModel>().ReverseMap();
            
            CreateMap<ScanTimeout, ScanTimeoutModel>().ReverseMap();
            
            CreateMap<ScanTimeoutError, ScanTimeoutErrorModel>().ReverseMap();

            CreateMap<ScanGlobalTimeoutError, ScanGlobalTimeoutErrorModel>().ReverseMap();

            CreateMap<SolutionFileNotFoundError, SolutionFileNotFoundErrorModel>().ReverseMap();

            CreateMap<SolutionLoadingError, SolutionLoadingErrorModel>().ReverseMap();

            CreateMap<SourceDirectoryNotFound, SourceDirectoryNotFoundModel>().ReverseMap();

            // Line, Column, ActualValue and ExpectedValue are passed through, and the first and
            // last arguments are null.
            CreateMap<SyntaxError, SyntaxErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new SyntaxError(null, p.Line, p.Column, p.ActualValue, p.ExpectedValue, null));

            // The model's ResponseCode is the only constructor argument.
            CreateMap<TargetHttpError, TargetHttpErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new TargetHttpError(p.ResponseCode));

            CreateMap<TargetPageIsStaticError, TargetPageIsStaticErrorModel>().ReverseMap();

            // Like WrongDependenciesPath, this pair is mapped from contract to model only.
            CreateMap<TargetUnavailableError, TargetUnavailableErrorModel>();

            CreateMap<UnknownError, UnknownErrorModel>().ReverseMap();

            CreateMap<UnknownRequestError, UnknownRequestErrorModel>().ReverseMap();

            CreateMap<UnpackNameCollision, UnpackNameCollisionModel>().ReverseMap();

            CreateMap<UnreachableRedirectError, UnreachableRedirectErrorModel>().ReverseMap();

            CreateMap<WebInfNotFound, WebInfNotFoundModel>().ReverseMap();

            CreateMap<WebSiteDirectoryNotFoundError, WebSiteDirectoryNotFoundErrorModel>().ReverseMap();

            // The error is built with a null argument and then filled by member mapping.
            CreateMap<WrongScanSettingsError, WrongScanSettingsErrorModel>()
                .ReverseMap()
                .ConstructUsing(p => new WrongScanSettingsError(null));

            CreateMap<YaraCompilationError, YaraCompilationErrorModel>().ReverseMap();

            // IncludeAllDerived in both directions makes a map requested as ErrorBaseModel to
            // ErrorBase, or the reverse, use the map of the derived pair matching the runtime
            // type. A collection typed by the base class thus maps each element to its concrete
            // counterpart instead of to a bare base object.
            CreateMap<ErrorBaseModel, ErrorBase>()
                .IncludeAllDerived()
                .ReverseMap()
                .IncludeAllDerived();

            // This pair is configured in one direction only. IncludeAllDerived routes any pair
            // whose types derive from ScanError and ScanErrorModel through its own derived map.
            CreateMap<ScanError, ScanErrorModel>()
                .IncludeAllDerived();
        }
    }
}
