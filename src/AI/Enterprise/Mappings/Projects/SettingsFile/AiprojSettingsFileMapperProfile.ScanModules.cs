/*
 * Rewrites scan-module lists while mapping settings files: a previous settings file has three
 * kinds of module collapsed into a single NugetSupportEnabled entry, and a created project
 * descriptor gets its SCA search flag from whether ScaModule is listed, but only when the
 * Enterprise scan app is allowed to scan.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AutoMapper;
using Messages.Enterprise;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    public partial class AiprojSettingsFileMapperProfile : Profile
    {
        private static IReadOnlyCollection<ScanModuleType> MapPreviousScanModuleTypes(PreviousSettingFile src)
        {
            var mappedModules = new List<ScanModuleType>();

            // Other modules keep their original relative order.
            var currentModules = src.ScanModules
                .Where(moduleType =>
                    moduleType != ScanModuleType.ContainerScanner &&
                    moduleType != ScanModuleType.RepositoryScanner &&
                    moduleType != ScanModuleType.NugetSupportEnabled);

            mappedModules.AddRange(currentModules);

            // Any mix of the three adds one entry: [ContainerScanner, X, RepositoryScanner]
            // becomes [X, NugetSupportEnabled], which puts it after the kept modules.
            if (src.ScanModules.Contains(ScanModuleType.ContainerScanner) ||
                src.ScanModules.Contains(ScanModuleType.RepositoryScanner) ||
                src.ScanModules.Contains(ScanModuleType.NugetSupportEnabled))
            {
                mappedModules.Add(ScanModuleType.NugetSupportEnabled);
            }

            return mappedModules.ToReadOnlyCollection();
        }

        private class MapScaIfAllowedByThisAssemblyAction : IMappingAction<AiprojSettingsFile, CreatedProjectDescriptor>
        {
            public void Process(AiprojSettingsFile source, CreatedProjectDescriptor destination, ResolutionContext context)
            {
                var assemblyIsAllowedToScan = ScanSettingsDefaults.IsAllowedToScanByThisAssembly(ScanAppType.Enterprise);

                // When scanning is not allowed, SearchWithScaEnabled keeps whatever value it
                // already had.
                if (assemblyIsAllowedToScan)
                {
                    destination.SearchWithScaEnabled = source.ScanModules.Contains(ScanModuleType.ScaModule);
                }
            }
        }
    }
}
