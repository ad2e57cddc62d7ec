using System;
using System.Collections.Generic;
using AutoMapper;
using AI.Enterprise.Mappings.PreviousVersion;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    /// <summary>
    /// The mapper that the program's services take: one AutoMapper configuration with
    /// <see cref="AiprojSettingsFileMapperProfile"/> and the other profiles of 010 in
    /// <see cref="ProfileTypes"/>, made once where the program makes its services.
    /// </summary>
    public static class AiprojSettingsFileMapper
    {
        /// <summary>
        /// Where two profiles map the same pair of types, the one listed later is used.
        /// </summary>
        public static readonly IReadOnlyList<Type> ProfileTypes = new[]
        {
            typeof(AiprojSettingsFileMapperProfile),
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
            typeof(ScanMappingProfile),
            typeof(PreviousScanResultMappingProfile),
            typeof(ProjectMappingProfile),
            typeof(BranchMappingProfile),
            typeof(PmRuleVulnTypesMappingProfile),
            typeof(PmRulesMappingProfile),
            typeof(ReportsMappingProfile),
            typeof(StatisticMappingProfile),
            typeof(VfsMappingProfile),
            typeof(IssueTracker.IssueTrackerConnectionMappingProfile),
            typeof(global::MELDEMEX.Enterprise.Mappings.IssueTrackerIntegrationMappingProfile),
            typeof(ProjectChangeHistoryRowMappingProfile),
            typeof(ChangeHistory.ProjectChangeHistoryRowMappingProfile),
        };

        public static MapperConfiguration CreateConfiguration() =>
            new MapperConfiguration(cfg =>
            {
                foreach (var profileType in ProfileTypes)
                {
                    cfg.AddProfile(profileType);
                }
            });

        public static IMapper Create() => CreateConfiguration().CreateMapper();
    }
}
