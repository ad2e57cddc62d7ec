/*
 * The scan modules a project can turn on. AiprojSettingsFile lists them by name, so renaming a
 * member changes the file format.
 */
namespace AI.Domain.ScanSettings.Enums
{
    public enum ScanModuleType
    {
        MachineLearning,
        CodePatternsAnalysis,
        ConfigurationFlawsAnalysis,
        SCA,
        ScaNew,
        ScaModule,
        BlackBox,
        TaintAnalysis,
        PublicMethod,
        AIR,
        NugetSupportEnabled,
        ContainerScanner,
        RepositoryScanner,
        SecretsRegeneration
    }
}
