using System;
using System.Collections.Generic;
using AI.Domain.ScanSettings;
using AutoMapper;
using AI.Enterprise.Mappings.PreviousVersion;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    /// <summary>
    /// The program's mapper: one AutoMapper configuration with <see cref="AiprojSettingsFileMapperProfile"/>
    /// and the other mapping profiles of this library, made once where the program makes its
    /// services. The mapper hands the profiles' resolvers the services they ask the context for.
    /// </summary>
    public static class AiprojSettingsFileMapper
    {
        /// <summary>
        /// The profiles AutoMapper builds from their types; a profile that takes arguments is added
        /// by instance in <see cref="CreateConfiguration"/>. Where two profiles map the same pair of
        /// types, the one listed later is used.
        /// </summary>
        public static readonly IReadOnlyCollection<Type> ProfileTypes = new[]
        {
            typeof(AiprojSettingsFileMapperProfile),
            typeof(ScanSettingsMappingProfile),
            typeof(ScanSettingsTelemetryProfile),
            typeof(SourcesSettingsMappingProfile),
            typeof(GlobalSettingsMappingProfile),
            typeof(ProxySettingsMappingProfile),
            typeof(SourceControlSettingsMappingProfile),
            typeof(SourceControl.SourceControlSettingsMappingProfile),
            typeof(EnterpriseLicenseModelProfile),
            typeof(LogSettingsMappingProfile),
            typeof(LogSettingsPreviousMappingProfile),
            typeof(ScanProgressMappingProfile),
            typeof(ScanErrorMappingProfile),
            typeof(SettingsProviderMappingProfile),
            typeof(TagMappingProfile),
            typeof(Auth.AccessTokenMappingProfile),
            typeof(Auth.AuthMemberMappingProfile),
            typeof(Auth.AuthPermissionMappingProfile),
            typeof(Auth.AuthProviderMappingProfile),
            typeof(Auth.AuthProviderSettingsMappingProfile),
            typeof(AccessTokenMappingProfile),
            typeof(AuthProviderMappingProfile),
            typeof(AuthProviderSettingsMappingProfile),
            typeof(AuthRoleAndMemberMappingProfile),
            typeof(ScanScheduler.ScanSchedulerMappingProfile),
            typeof(ScanMappingProfile),
            typeof(IssueMappingProfile),
            typeof(PreviousScanResultMappingProfile),
            typeof(ProjectMappingProfile),
            typeof(BranchMappingProfile),
            typeof(PmRuleVulnTypesMappingProfile),
            typeof(PmRuleMappingProfile),
            typeof(PmRulesMappingProfile),
            typeof(ReportsMappingProfile),
            typeof(StatisticMappingProfile),
            typeof(VfsMappingProfile),
            typeof(IssueTracker.IssueTrackerConnectionMappingProfile),
            typeof(global::MELDEMEX.Enterprise.Mappings.IssueTrackerIntegrationMappingProfile),
            typeof(ProjectChangeHistoryRowMappingProfile),
            typeof(ChangeHistory.ProjectChangeHistoryRowMappingProfile),
        };

        public static MapperConfiguration CreateConfiguration(IEnumerable<string> excludedPaths = null) =>
            new MapperConfiguration(cfg =>
            {
                foreach (var profileType in ProfileTypes)
                {
                    cfg.AddProfile(profileType);
                }

                cfg.AddProfile(new InfrastructureMappingProfile(excludedPaths ?? Array.Empty<string>()));
            });

        public static IMapper Create(IEnumerable<string> excludedPaths = null) =>
            CreateConfiguration(excludedPaths).CreateMapper(GetService);

        private static object GetService(Type type) =>
            type == typeof(ILegacyProgLanguageProvider)
                ? new LegacyProgLanguageProvider()
                : Activator.CreateInstance(type, nonPublic: true);
    }
}
