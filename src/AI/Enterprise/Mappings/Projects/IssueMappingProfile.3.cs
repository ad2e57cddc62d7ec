/*
 * Registers AutoMapper maps that turn issue, fingerprint, SCA component, vulnerability record,
 * CVSS, application, pull request, person and tracker link domain types into the API and
 * enterprise models, and some of them back again. Each map renames members, builds nested models
 * inline or delegates to resolver classes. Members with no counterpart are ignored. Several maps
 * reuse another map's rules through IncludeBase, so a change to a base map also changes every map
 * that includes it.
 */
using System.Globalization;
using AI.API.Models.Issue.Query;
using AI.Common;
using AI.Common.ExtensionMethods;
using AI.Common.Utils;
using AI.Domain.Issue;
using AI.Domain.Issue.Enums;
using AI.Domain.IssueTracker;
using AI.Enterprise.Common.Resolvers;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Person.Summary;
using AI.Enterprise.Models.Rvp;
using AI.Enterprise.Models.Rvp.Detailed;
using AI.Enterprise.Models.Rvp.Ranking.Summary;
using AI.Enterprise.Models.Rvp.Query;
using AI.Enterprise.Models.Rvp.Stats;
using AI.Enterprise.Models.Rvp.Sca;
using AI.Enterprise.Notifications.DataContracts.Notifications;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.PmRulesImport;
using AI.Enterprise.Mappings.Resolvers;
using AutoMapper;
using Messages.DataContracts.Description.Common;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Issue;
using Messages.DataContracts.Team;
using Utilities.Common.Crypto;
using Utilities.Common.Extensions;
using PtOsvModel = AI.Enterprise.Models.Issue.PtOsvModel;

namespace AI.Enterprise.Mappings.Projects;

/// <summary>
/// An AutoMapper profile with no state of its own, so all of its work happens in the constructor.
/// </summary>
public class IssueMappingProfile : Profile
{
    /// <summary>
    /// The CreateMap calls can come in any order, because AutoMapper links maps only when the
    /// configuration is built; this is why IncludeBase can name maps that are declared further
    /// down.
    /// </summary>
    public IssueMappingProfile()
    {
        // Type is always the text "SCA", and CodeChunk stays null when no best place to fix is
        // known. The reverse map unpacks the nested component model into the flat fingerprint
        // fields. It ignores the listed members, so mapping a model back never sets them on the
        // fingerprint.
        CreateMap<IssueFingerprintSca, VulnerabilityFullModel>()
            .ForMember(dest => dest.Type, opt => opt.MapFrom(p => IssueType.SCA.ToString()))
            .ForMember(dest => dest.CodeChunk, opt => opt
                .MapFrom(src => src.BestPlaceToFix == null
                    ? null
                    : src.BestPlaceToFix.Place))
            .ForMember(dest => dest.VulnerableScaComponent, opt =>
            {
                // The nested component is built by hand, so the resolution context is used to map
                // the vulnerability records. The records are then sorted by their highest CVSS
                // Severity, descending, so records with no CVSS items or only null severities get
                // a null key and sort last.
                opt.MapFrom(
                    (src, _, _, ctx) => new VulnerableScaComponentModel
                    {
                        Component = src.ComponentName,
                        Version = src.ComponentVersion,
                        Licenses = src.Licenses,
                        PtOsvs = ctx.Mapper
                            .Map<IReadOnlyCollection<PtOsvModel>>(src.PtOsvs)
                            .OrderByDescending(x => x.CvssItems?.Max(cvss => cvss?.Severity))
                            .ToReadOnlyCollection()
                    });
            })
            .ReverseMap()
            .ForMember(dest => dest.ComponentName, opt => opt.MapFrom(src => src.VulnerableScaComponent.Component))
            .ForMember(dest => dest.ComponentVersion, opt => opt.MapFrom(src => src.VulnerableScaComponent.Version))
            .ForMember(dest => dest.Licenses, opt => opt.MapFrom(src => src.VulnerableScaComponent.Licenses))
            .ForMember(dest => dest.PtOsvs, opt => opt.MapFrom(src => src.VulnerableScaComponent.PtOsvs))
            .ForMember(dest => dest.IssueTrackerLink, opt => opt.Ignore())
            .ForMember(dest => dest.AmendmentId, opt => opt.Ignore())
            .ForMember(dest => dest.RiskExceptionId, opt => opt.Ignore())
            .ForMember(dest => dest.InvestigationComment, opt => opt.Ignore())
            .ForMember(dest => dest.RvpPvo, opt => opt.Ignore())
            .ForMember(dest => dest.ScanAppType, opt => opt.Ignore())
            .ForMember(dest => dest.ChangedComponentName, opt => opt.Ignore())
            .ForMember(dest => dest.ChangedComponentVersion, opt => opt.Ignore())
            .ForMember(dest => dest.LinkToTicket, opt => opt.Ignore())
            .ForMember(dest => dest.IsRiskException, opt => opt.Ignore());


        // ExistingValue becomes YamlCodeChunk and RecommendedValue becomes AddSetYamlCodeChunk;
        // every other chunk member is ignored, so a chunk built from a configuration value carries
        // only these two strings.
        CreateMap<VulnerableConfigurationModel, CodeChunkModel>()
            .ForMember(dest => dest.YamlCodeChunk, opt => opt.MapFrom(src => src.ExistingValue))
            .ForMember(dest => dest.AddSetYamlCodeChunk, opt => opt.MapFrom(src => src.RecommendedValue))
            .ForMember(dest => dest.Start, opt => opt.Ignore())
            .ForMember(dest => dest.PreviousCode, opt => opt.Ignore())
            .ForMember(dest => dest.Code, opt => opt.Ignore())
            .ForMember(dest => dest.CodeWithMatchesWrapper, opt => opt.Ignore())
            .ForMember(dest => dest.Remediation, opt => opt.Ignore())
            .ForMember(dest => dest.RemediationDescription, opt => opt.Ignore())
            .ForMember(dest => dest.Stacktrace, opt => opt.Ignore())
            .ForMember(dest => dest.GitLink, opt => opt.Ignore())
            .ForMember(dest => dest.FilePath, opt => opt.Ignore())
            .ForMember(dest => dest.Private, opt => opt.Ignore());

        // Reuses the TextSegment map below and also ignores the code, remediation and location
        // members, so only the segment fields are copied.
        CreateMap<TextSegmentWithSource, CodeChunkModel>()
            .IncludeBase<TextSegment, CodeChunkModel>()
            .ForMember(dest => dest.PreviousCode, opt => opt.Ignore())
            .ForMember(dest => dest.Code, opt => opt.Ignore())
            .ForMember(dest => dest.CodeWithMatchesWrapper, opt => opt.Ignore())
            .ForMember(dest => dest.Remediation, opt => opt.Ignore())
            .ForMember(dest => dest.RemediationDescription, opt => opt.Ignore())
            .ForMember(dest => dest.Stacktrace, opt => opt.Ignore())
            .ForMember(dest => dest.GitLink, opt => opt.Ignore())
            .ForMember(dest => dest.FilePath, opt => opt.Ignore())
            .ForMember(dest => dest.Private, opt => opt.Ignore());

        // The YAML fields are ignored here because they are filled only by the configuration-value
        // map above.
        CreateMap<TextSegment, CodeChunkModel>()
            .ForMember(dest => dest.YamlCodeChunk, opt => opt.Ignore())
            .ForMember(dest => dest.AddSetYamlCodeChunk, opt => opt.Ignore())
            .ForMember(dest => dest.CodeWithMatchesWrapper, opt => opt.Ignore());

        // Maps both ways purely by matching member names.
        CreateMap<Location, CodeChunkModel>()
            .ReverseMap();

        // RvpColor is read from the nested Rvp object's Rvp member; call-time, call-count and URL
        // figures are not set.
        CreateMap<EnvironmentInstrumentation, ScaTableSummary>()
            .ForMember(dest => dest.RvpColor,
                opt => opt.MapFrom(src => src.Rvp.Rvp))
            .ForMember(dest => dest.CpuTime, opt => opt.Ignore())
            .ForMember(dest => dest.NumberOfCalls, opt => opt.Ignore())
            .ForMember(dest => dest.VulnerableUrl, opt => opt.Ignore());

        // Relies on a map from VulnerableComponent to VulnerableComponentModel in the same
        // configuration for the shared members. ReverseMap lets the model be turned back into the
        // domain type by name.
        CreateMap<VulnerableScaComponent, VulnerableScaComponentModel>()
            .IncludeBase<VulnerableComponent, VulnerableComponentModel>()
            .ForMember(dest => dest.Component, opt => opt.MapFrom(src => src.Component))
            .ForMember(dest => dest.ClosestDirectDependency, opt => opt.MapFrom(src => src.ClosestDirectDependency))
            .ForMember(dest => dest.PtOsvs, opt => opt.MapFrom(src => src.PtOsvs))
            .ReverseMap();

        // Aliases are sorted ascending and CVSS entries by descending Version, so the output order
        // does not depend on the source order. Summary becomes Title and Details becomes
        // DescriptionMarkdown.
        CreateMap<PtOsvData, PtOsvModel>()
            .ForMember(dest => dest.Title, opt => opt.MapFrom(p => p.Summary))
            .ForMember(dest => dest.Aliases, opt => opt.MapFrom(p => p.Aliases.OrderBy(x => x)))
            .ForMember(dest => dest.CvssItems, opt => opt.MapFrom(p => p.Cvss.OrderByDescending(x => x.Version)))
            .ForMember(dest => dest.DescriptionMarkdown, opt => opt.MapFrom(p => p.Details));

        // The score text is parsed with the invariant culture, so "7.5" reads as 7.5 even where
        // the comma is the decimal mark. A null or non-numeric BaseScore makes the parse throw.
        CreateMap<CvssModel, ScaCvssData>()
            .ForMember(dest => dest.Score, opt => opt.MapFrom(p => float.Parse(p.BaseScore, CultureInfo.InvariantCulture)))
            .ForMember(dest => dest.Vector, opt => opt.MapFrom(p => p.BaseVector));

        // The opposite of the map above: the float is written with the invariant culture, so 7.5
        // becomes "7.5" rather than "7,5", and the parse above can read it back.
        CreateMap<ScaCvssData, CvssModel>()
            .ForMember(dest => dest.Score, opt =>
                opt.MapFrom(p => p.Score.ToString(CultureInfo.InvariantCulture)))
            .ForMember(dest => dest.Vector,
                opt => opt.MapFrom(p => p.Vector))
            .ForMember(dest => dest.Severity, opt =>
                opt.MapFrom(p => p.Severity));

        // On the way back, Aliases are filled from the model's Aliases, keeping the
        // same ascending order. CVSS items are reordered by descending Version here too, so both
        // directions produce the same ordering.
        CreateMap<PtOsvModel, PtOsvData>()
            .ForMember(dest => dest.Aliases, opt => opt.MapFrom(p => p.Aliases.OrderBy(x => x)))
            .ForMember(dest => dest.Cvss, opt => opt.MapFrom(p => p.CvssItems.OrderByDescending(x => x.Version)))
            .ForMember(dest => dest.Details, opt => opt.MapFrom(p => p.DescriptionMarkdown));

        // Takes all of its member rules from the App to AppResourceFullModel map.
        CreateMap<Application, ApplicationResourceFullModel>()
            .IncludeBase<App, AppResourceFullModel>();

        // IssueCountTotal adds up the per-level counts, so counts of 2 and 3 give 5, and an empty
        // dictionary gives 0. TechId takes the creation date converted by ClientTimezone, and Id
        // takes Uid. Team and metadata fields are left for the caller.
        CreateMap<AppResource, AppResourceFullModel>()
            .ForMember(dest => dest.TechId, opt => opt.MapFrom(src => ClientTimezone.FromUtcToTimeZoneDateTime(src.DateCreated)))
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Uid))
            .ForMember(dest => dest.IssueCountPerLevel, opt => opt.MapFrom(src => src.IssueCount))
            .ForMember(dest => dest.IssueCountTotal, opt => opt.MapFrom(src => src.IssueCount.Values.Sum()))
            .ForMember(dest => dest.TeamId, opt => opt.Ignore())
            .ForMember(dest => dest.TeamName, opt => opt.Ignore())
            .ForMember(dest => dest.Metadata, opt => opt.Ignore());

        // Status combines the link status, the pull-request link kind, and a flag that is true
        // only when ReversedPatch is set.
        CreateMap<PullRequest, BlPullRequestTableModel>()
            .ForMember(dest => dest.Status, opt => opt.MapFrom(p => new BlBugLinkStatusStructure(p.BlStatus,
                BlAccountLinkType.PullRequest, p.ReversedPatch != null)));

        // Flattens the nested Version into its id value and name.
        CreateMap<ReleasedVersion, FeatureVersionTableModel>()
            .ForMember(dest => dest.FeatureVersionId, opt => opt.MapFrom(p => p.Version.Id.Value))
            .ForMember(dest => dest.FeatureVersionName, opt => opt.MapFrom(p => p.Version.Value))
            .ForMember(dest => dest.ReleaseDate, opt => opt.MapFrom(p => p.ReleaseDate));

        // Map from Model to DTO
        CreateMap<BlDetailedModel, BlDetailedDto>()
            .ForMember(dest => dest.SyncResult, opt => opt.MapFrom(src => src.SyncMessage));

        // ImageUrl is computed by a resolver class instead of a member expression, so any lookup
        // logic lives there.
        CreateMap<PersonAggregated, PersonDetailsModel>()
            .ForMember(dest => dest.ImageUrl, opt => opt.MapFrom<PersonDetailsModelProfilePhotoResolver>());

        // The forward map copies by name only. The ForMember calls after ReverseMap set up the
        // reverse direction, where Entity is renamed to SystemType and IsMapped to IsTaken.
        CreateMap<BlForeignKeyKindBaseDto, BlForeignKeyKindBase>()
            .ReverseMap()
            .ForMember(dest => dest.SystemType, opt => opt.MapFrom(src => src.Entity))
            .ForMember(dest => dest.IsTaken, opt => opt.MapFrom(src => src.IsMapped));

        // Inherits the Type and VulnerableComponent rules from the IssueFingerprint map below and
        // adds configuration and tracer URL members. The reverse map ignores statistics,
        // locations, agents and apps, so these are never written back onto a Fingerprint.
        CreateMap<Fingerprint, VulnerabilityFullModel>()
            .IncludeBase<IssueFingerprint, VulnerabilityFullModel>()
            .ForMember(dest => dest.ConfigurationChange, opt => opt.MapFrom(src => src.ConfigurationChange))
            .ForMember(dest => dest.SampleTracerUrl, opt => opt.MapFrom(src => src.SampleTracerUrl))
            .ReverseMap()
            .ForMember(dest => dest.ConfigurationChange, opt => opt.MapFrom(src => src.ConfigurationChange))
            .ForMember(dest => dest.SampleTracerUrl, opt => opt.MapFrom(src => src.SampleTracerUrl))
            .ForMember(dest => dest.RvpStats, opt => opt.Ignore())
            .ForMember(dest => dest.EnvironmentRvpSummary, opt => opt.Ignore())
            .ForMember(dest => dest.LinkedLocations, opt => opt.Ignore())
            .ForMember(dest => dest.AffectedAgents, opt => opt.Ignore())
            .ForMember(dest => dest.AffectedApps, opt => opt.Ignore());

        // The issue tracker link comes from JiraTicketResolver; all other members map by name.
        CreateMap<IssueWeakness, VulnerabilityFullModel>()
            .ForMember(dest => dest.IssueTrackerLink,
                opt => opt.MapFrom<JiraTicketResolver>());

        // The configuration values are wrapped in a VulnerableConfigurationModel, which the
        // CodeChunkModel map above can later turn into YAML chunks.
        CreateMap<IssueConfiguration, VulnerabilityFullModel>()
            .ForMember(dest => dest.FunctionName, opt => opt.MapFrom(src => src.Function))
            .ForMember(dest => dest.ConfigurationChange,
                opt => opt.MapFrom(p => new VulnerableConfigurationModel
                {
                    ExistingValue = p.ExistingValue,
                    RecommendedValue = p.RecommendedValue
                }));

        // Copies the shared segment members and drops the source information.
        CreateMap<TextSegmentWithSource, TextSegment>();

        // Type is also fixed to "SCA" here. FingerprintIds are exposed as CveIds, and the reverse
        // map reads the three fields back out of VulnerableComponent.
        CreateMap<IssueFingerprint, VulnerabilityFullModel>()
            .ForMember(dest => dest.Type, opt => opt.MapFrom(p => IssueType.SCA.ToString()))
            .ForMember(dest => dest.VulnerableComponent,
                opt => opt.MapFrom(p => new VulnerableComponentFullModel
                {
                    Component = p.ComponentName,
                    Version = p.ComponentVersion,
                    CveIds = p.FingerprintIds
                }))
            .ReverseMap()
            .ForMember(dest => dest.ComponentName, opt => opt.MapFrom(model => model.VulnerableComponent.Component))
            .ForMember(dest => dest.ComponentVersion, opt => opt.MapFrom(model => model.VulnerableComponent.Version))
            .ForMember(dest => dest.FingerprintIds, opt => opt.MapFrom(model => model.VulnerableComponent.CveIds));

        // Fingerprints is ignored, so callers must fill it; everything else maps by name.
        CreateMap<IssueFingerprint, ChangedCandidatesModel>()
            .ForMember(dest => dest.Fingerprints, opt => opt.Ignore());
    }
}
