/*
 * Registers AutoMapper maps that turn scanner issue contracts (SCA, YARA match, pygrep, blackbox
 * and the base issue) into VulnerabilityFullModel, and for SCA also map back into IssueSca and
 * IssueFingerprintSca. Each SCA map ends with an AfterMap that sets ScanAppType from the source
 * ScanModule and the destination Language, which is only valid because member mapping has already
 * filled Language. Members marked Ignore are not written by these maps, so they keep the
 * destination's default or existing value.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Common.Extensions;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.PmRulesImport.Models;
using AutoMapper;
using Messages.DataContracts.Issue;
using Messages.Extensions;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Mappings.Projects;

public partial class IssueMappingProfile : Profile
{
    /// <summary>
    /// Every map is declared here, so it takes effect only when this profile is added to a mapper
    /// configuration.
    /// </summary>
    public IssueMappingProfile()
    {
        #region sca

        // IsSeverityCorrected is not written by this map, so a fingerprint keeps whatever value it
        // already had.
        CreateMap<VulnerabilityFullModel, IssueFingerprintSca>()
            .ForMember(p => p.IsSeverityCorrected, opt => opt.Ignore())
            .AfterMap((src, dest) =>
                dest.ScanAppType = src.ScanModule.ToScanAppType(dest.Language)
            );

        // RuleShortName is the name of the IssueType enum value. The flat component fields are
        // gathered into one VulnerableScaComponentModel. PtOsvs go through the context mapper, so
        // the registered element map applies, and are then sorted by their highest CVSS severity,
        // largest first. An entry with null CvssItems gets a null key, which the default comparer
        // places after every severity. For example, maxima 3, 5 and null sort as 5, 3, null.
        CreateMap<IssueSca, VulnerabilityFullModel>()
            .ForMember(p => p.RuleShortName, opt => opt.MapFrom(p => p.IssueType.ToString()))
            .ForMember(p => p.Mode, opt => opt.MapFrom(src => src.ScanMode))
            .ForMember(p => p.ModuleType, opt => opt.MapFrom(p => p.GetScanModuleType()))
            .ForMember(p => p.VulnerableScaComponent, opt => opt.MapFrom(
                (src, _, _, ctx) => new VulnerableScaComponentModel
                {
                    Component = src.ComponentName,
                    Version = src.ComponentVersion,
                    Licenses = src.Licenses,
                    PtOsvs = ctx.Mapper.Map<IReadOnlyCollection<PtOsvModel>>(src.PtOsvs)
                        .OrderByDescending(x => x.CvssItems?.Max(cvss => cvss?.Severity))
                        .ToReadOnlyCollection()
                }))
            .AfterMap((src, dest) =>
                dest.ScanAppType = src.ScanModule.ToScanAppType(dest.Language)
            );

        // This reverses the previous map by pulling the component fields back out of
        // VulnerableScaComponent. ScanAppType is skipped during member mapping and is computed in
        // AfterMap instead. The other ignored members, such as colouring, links and ticket, are
        // presentation data with no source here.
        CreateMap<VulnerabilityFullModel, IssueSca>()
            .ForMember(p => p.ComponentName, opt => opt.MapFrom(src => src.VulnerableScaComponent.Component))
            .ForMember(p => p.ComponentVersion, opt => opt.MapFrom(src => src.VulnerableScaComponent.Version))
            .ForMember(p => p.Licenses, opt => opt.MapFrom(src => src.VulnerableScaComponent.Licenses))
            .ForMember(p => p.PtOsvs, opt => opt.MapFrom(src => src.VulnerableScaComponent.PtOsvs))
            .ForMember(p => p.ScanAppType, opt => opt.Ignore())
            .ForMember(p => p.TextSegment, opt => opt.Ignore())
            .ForMember(p => p.TextSegments, opt => opt.Ignore())
            .ForMember(p => p.Color, opt => opt.Ignore())
            .ForMember(p => p.Rvp, opt => opt.Ignore())
            .ForMember(p => p.ParentId, opt => opt.Ignore())
            .ForMember(p => p.IgnoreSecurityLevelFilter, opt => opt.Ignore())
            .ForMember(p => p.Ticket, opt => opt.Ignore())
            .ForMember(p => p.Links, opt => opt.Ignore())
            .ForMember(p => p.ColoredVulnerableLine, opt => opt.Ignore())
            .ForMember(p => p.ColoredVulnerableLineWithLineNumbers, opt => opt.Ignore())
            .ForMember(p => p.IsIgnoredNow, opt => opt.Ignore())
            .ForMember(p => p.IsSeverityCorrected, opt => opt.Ignore())
            .AfterMap((src, dest) =>
                dest.ScanAppType = src.ScanModule.ToScanAppType(dest.Language)
            );

        #endregion

        #region sast

        // Member names match, so this map needs no explicit member rules.
        CreateMap<IssueYaraMatch, YaraMatchModel>();

        // YaraMatch is built inline rather than through the map above, so it copies only Offset
        // and RuleName.
        CreateMap<IssueYaraMatch, VulnerabilityFullModel>()
            .ForMember(p => p.Rule, opt => opt.MapFrom(p => p.RuleName))
            .ForMember(p => p.YaraMatch, opt => opt.MapFrom(p => new YaraMatchModel
            {
                Offset = p.Offset,
                RuleName = p.RuleName
            }));
        #endregion

        #region search-engine

        // ScanResultId takes the issue's InternalId, not a field of the same name.
        CreateMap<IssuePygrep, VulnerabilityFullModel>()
            .ForMember(p => p.Id, opt => opt.MapFrom(p => p.Id))
            .ForMember(p => p.ScanResultId, opt => opt.MapFrom(p => p.InternalId));

        #endregion

        #region blackbox

        // The scan ids shift here: InternalId becomes ScanResultId, and the issue's own
        // ScanResultId becomes FirstScanId. BlackboxVulnerability and JiraLink come from resolver
        // classes, and members that belong to code or SCA findings are left unset.
        CreateMap<IssueBlackBox, VulnerabilityFullModel>()
            .ForMember(p => p.Id, opt => opt.MapFrom(p => p.Id))
            .ForMember(p => p.ScanResultId, opt => opt.MapFrom(p => p.InternalId))
            .ForMember(p => p.FirstScanId, opt => opt.MapFrom(p => p.ScanResultId))
            .ForMember(p => p.Language, opt => opt.MapFrom(src => src.Language))
            .ForMember(p => p.ModuleType, opt => opt.MapFrom(p => p.GetScanModuleType()))
            .ForMember(p => p.VulnerableConfiguration, opt => opt.Ignore())
            .ForMember(p => p.BlackboxVulnerability,
                opt => opt.MapFrom<Resolvers.BlackboxVulnerabilityResolver>())
            .ForMember(p => p.YaraMatch, opt => opt.Ignore())
            .ForMember(p => p.Mode, opt => opt.Ignore())
            .ForMember(p => p.VulnerableCode, opt => opt.Ignore())
            .ForMember(p => p.VulnerableLine, opt => opt.Ignore())
            .ForMember(p => p.Pygrep, opt => opt.Ignore())
            .ForMember(p => p.JiraLink, opt => opt.MapFrom<Resolvers.JiraTicketResolver>())
            .ForMember(p => p.CodeChunk, opt => opt.Ignore())
            .ForMember(p => p.VulnerableComponent, opt => opt.Ignore())
            .ForMember(p => p.VulnerableScaComponent, opt => opt.Ignore());

        #endregion

        // Rule, description, CWE and first-scan members stay unset, so only members whose names
        // match by convention are copied from IssueBase.
        CreateMap<IssueBase, VulnerabilityFullModel>()
            .ForMember(src => src.RuleShortName, opt => opt.Ignore())
            .ForMember(src => src.RulePath, opt => opt.Ignore())
            .ForMember(src => src.Category, opt => opt.Ignore())
            .ForMember(src => src.IssueDescription, opt => opt.Ignore())
            .ForMember(src => src.Description, opt => opt.Ignore())
            .ForMember(src => src.Observation, opt => opt.Ignore())
            .ForMember(src => src.ImpactAssessment, opt => opt.Ignore())
            .ForMember(src => src.Remediation, opt => opt.Ignore())
            .ForMember(src => src.Remediations, opt => opt.Ignore())
            .ForMember(src => src.DefectReference, opt => opt.Ignore())
            .ForMember(src => src.FirstScanId, opt => opt.Ignore())
            .ForMember(src => src.Characteristics, opt => opt.Ignore())
            .ForMember(src => src.IssueDescription, opt => opt.Ignore())
            .ForMember(src => src.References, opt => opt.Ignore())
            .ForMember(src => src.Cwes, opt => opt.Ignore())
            .ForMember(src => src.VulnerableLine, opt => opt.Ignore())
            .ForMember(src => src.Mode, opt => opt.Ignore())
            .ForMember(src => src.IsTriageModified, opt => opt.Ignore())
            .ForMember(src => src.FirstScan, opt => opt.Ignore());
    }
}
