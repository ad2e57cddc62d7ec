/*
 * Converts report models from the UI into domain report objects, using AutoMapper maps registered
 * in the profile's constructor. Template maps copy matching members but leave storage, ownership
 * and timestamp fields alone. The filter map folds each group of nullable "With..." checkboxes
 * into one flags enum and uses ReportFilter.Default when no box in a group is true. It also
 * inverts the "With" booleans for the hide and best-place options, replaces a missing or
 * non-positive Limit with the default, and builds a State object recording which groups had every
 * checkbox supplied.
 */
using AI.Domain.Report;
using AI.Domain.Report.Enums;
using AI.Domain.Report.Filter;
using AI.Enterprise.Models.Report;
using Messages.Extensions;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects
{
    /// <summary>
    /// The maps exist once this profile is added to a mapper configuration; there is no other
    /// state.
    /// </summary>
    public class ReportsMappingProfile : Profile
    {
        /// <summary>
        /// The order of CreateMap calls does not matter, since each call registers an independent
        /// source-to-destination pair.
        /// </summary>
        public ReportsMappingProfile()
        {
            // Upserts trim the incoming name, so " Weekly " is stored as "Weekly". The ignored
            // members are not taken from the model: on an existing entity they keep their current
            // values, and on a new one they keep their defaults. Configuration validation also
            // does not require a source for them.
            CreateMap<ReportTemplateUpsertModel, ReportTemplate>()
                .ForMember(x => x.Name, opt => opt.MapFrom(p => p.Name.Trim()))
                .ForMember(x => x.CompressedData, opt => opt.Ignore())
                .ForMember(x => x.IsReadOnly, opt => opt.Ignore())
                .ForMember(x => x.IsFavorite, opt => opt.Ignore())
                .ForMember(x => x.Type, opt => opt.Ignore())
                .ForMember(x => x.UserCreatorId, opt => opt.Ignore())
                .ForMember(x => x.CreationDate, opt => opt.Ignore());

            // Unlike the upsert map, this one copies IsReadOnly, IsFavorite, Type and CreationDate
            // by name, and it still ignores CompressedData.
            CreateMap<ReportTemplateModel, ReportTemplate>()
                .ForMember(x => x.CompressedData, opt => opt.Ignore())
                .ForMember(t => t.UserCreatorId, opt =>
                {
                    // When Creator is null the precondition skips the member, so UserCreatorId is
                    // left unchanged and s.Creator.Id is never evaluated.
                    opt.PreCondition(s => s.Creator != null);
                    opt.MapFrom(s => s.Creator.Id);
                });

            // Maps from UI to Domain models
            CreateMap<UserReportParametersModel, UserReportParameters>()
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.UserId, opt => opt.Ignore())
                .ForMember(x => x.AccessTokenId, opt => opt.Ignore())
                .ForMember(x => x.SaveAsPath, opt => opt.Ignore())
                .ReverseMap();

            // Every enum member below follows one rule: a null or false checkbox adds no flag, and
            // a true one ORs in its flag.
            CreateMap<UserReportFiltersModel, ReportFilter>()
                .ForMember(x => x.IssueLevel, opt => opt.MapFrom((src, _) =>
                {
                    // Example: WithHighLevel = true, WithLowLevel = true and the rest false or
                    // null gives High | Low. All false or null leaves None, and the default level
                    // is returned instead of None.
                    var level = FilterLevel.None;
                    if (src.WithHighLevel.HasValue && src.WithHighLevel.Value) level |= FilterLevel.High;
                    if (src.WithMediumLevel.HasValue && src.WithMediumLevel.Value) level |= FilterLevel.Medium;
                    if (src.WithLowLevel.HasValue && src.WithLowLevel.Value) level |= FilterLevel.Low;
                    if (src.WithPotentialLevel.HasValue && src.WithPotentialLevel.Value) level |= FilterLevel.Potential;
                    return level == FilterLevel.None ? ReportFilter.Default.IssueLevel : level;
                }))
                .ForMember(x => x.ActualStatus, opt => opt.MapFrom((src, _) =>
                {
                    // Current-scan maps to New and previous-scan maps to Old. Both true gives New
                    // | Old, and neither gives the default.
                    var status = FilterActualStatus.None;
                    if (src.WithFoundInCurrentScan.HasValue && src.WithFoundInCurrentScan.Value)
                        status |= FilterActualStatus.New;
                    if (src.WithFoundInPreviousScan.HasValue && src.WithFoundInPreviousScan.Value)
                        status |= FilterActualStatus.Old;
                    return status == FilterActualStatus.None ? ReportFilter.Default.ActualStatus : status;
                }))
                .ForMember(x => x.SourceType, opt => opt.MapFrom((src, _) =>
                    src.ScanModules.ToFilterSourceType()))
                .ForMember(x => x.SuppressStatus, opt => opt.MapFrom((src, _) =>
                {
                    // Suppressed and non-suppressed can be combined. If neither is true, the
                    // default suppress status is used.
                    var status = FilterSuppressStatus.None;
                    if (src.WithSuppressed.HasValue && src.WithSuppressed.Value)
                        status |= FilterSuppressStatus.Suppressed;
                    if (src.WithNonSuppressed.HasValue && src.WithNonSuppressed.Value)
                        status |= FilterSuppressStatus.Unsuppressed;
                    return status == FilterSuppressStatus.None ? ReportFilter.Default.SuppressStatus : status;
                }))
                .ForMember(x => x.ConfirmationStatus, opt => opt.MapFrom((src, _) =>
                {
                    // The four confirmation checkboxes build the flags in the same way. Example:
                    // Confirmed and Rejected true gives Confirmed | Rejected.
                    var status = FilterConfirmationStatus.None;
                    if (src.WithUndefinedStatus.HasValue && src.WithUndefinedStatus.Value)
                        status |= FilterConfirmationStatus.Undefined;
                    if (src.WithConfirmedStatus.HasValue && src.WithConfirmedStatus.Value)
                        status |= FilterConfirmationStatus.Confirmed;
                    if (src.WithConfirmedAutoStatus.HasValue && src.WithConfirmedAutoStatus.Value)
                        status |= FilterConfirmationStatus.ConfirmedAuto;
                    if (src.WithRejectedStatus.HasValue && src.WithRejectedStatus.Value)
                        status |= FilterConfirmationStatus.Rejected;
                    return status == FilterConfirmationStatus.None ? ReportFilter.Default.ConfirmationStatus : status;
                }))
                .ForMember(x => x.ExploitationCondition, opt => opt.MapFrom((src, _) =>
                {
                    // WithoutConditions sets WithoutCondition and WithConditions sets
                    // HasCondition. If neither is true, the default exploitation condition is
                    // used.
                    var condition = FilterExploitationCondition.None;
                    if (src.WithoutConditions.HasValue && src.WithoutConditions.Value)
                        condition |= FilterExploitationCondition.WithoutCondition;
                    if (src.WithConditions.HasValue && src.WithConditions.Value)
                        condition |= FilterExploitationCondition.HasCondition;
                    return condition == FilterExploitationCondition.None ? ReportFilter.Default.ExploitationCondition : condition;
                }))
                .ForMember(x => x.ScanMode, opt => opt.MapFrom((src, _) =>
                {
                    // The scan-mode checkboxes do not pair with flags name for name, so any rename
                    // on either side must keep the pairs below intact.
                    var mode = FilterScanMode.None;
                    if (src.WithFoundFromEntryPoint.HasValue && src.WithFoundFromEntryPoint.Value)
                        mode |= FilterScanMode.EntryPoint;
                    if (src.WithFoundFromPublicMethods.HasValue && src.WithFoundFromPublicMethods.Value)
                        mode |= FilterScanMode.PublicMethod;
                    // The root-function checkbox sets the WebMethod flag.
                    if (src.WithFoundFromRootFunction.HasValue && src.WithFoundFromRootFunction.Value)
                        mode |= FilterScanMode.WebMethod;
                    // The "other" checkbox sets the Hotspot flag.
                    if (src.WithFoundFromOther.HasValue && src.WithFoundFromOther.Value)
                        mode |= FilterScanMode.Hotspot;
                    // If no scan-mode box is true, the default is returned. Below, a supplied
                    // WithSuspected = true becomes HideSuspected = false, and a null one takes the
                    // default. Limit 0 or -5 becomes ReportFilter.Default.Limit.
                    return mode == FilterScanMode.None ? ReportFilter.Default.ScanMode : mode;
                }))
                .ForMember(x => x.Types, opt => opt.MapFrom(src => src.ByVulnerabilityTypes))
                .ForMember(x => x.ByBestPlaceToFix, opt => opt.MapFrom(x =>
                    x.WithoutPlaceToFix.HasValue
                        ? !x.WithoutPlaceToFix
                        : (bool?)ReportFilter.Default.ByBestPlaceToFix))
                .ForMember(x => x.HideSuspected, opt => opt.MapFrom(x =>
                    x.WithSuspected.HasValue
                        ? !x.WithSuspected
                        : (bool?)ReportFilter.Default.HideSuspected))
                .ForMember(x => x.HideSecondOrder, opt => opt.MapFrom(x =>
                    x.WithSecondOrdered.HasValue
                        ? !x.WithSecondOrdered
                        : (bool?)ReportFilter.Default.HideSecondOrder))
                .ForMember(x => x.ByFavorite, opt => opt.MapFrom(x =>
                    x.WithOnlyFavorite.HasValue
                        ? x.WithOnlyFavorite
                        : (bool?)ReportFilter.Default.ByFavorite))
                .ForMember(x => x.Limit, opt => opt.MapFrom(x =>
                    x.Limit.HasValue && x.Limit.Value > 0
                        ? x.Limit.Value
                        : ReportFilter.Default.Limit))
                .ForMember(x => x.Path, opt => opt.Ignore())
                .ForMember(x => x.Pattern, opt => opt.Ignore())
                .ForMember(x => x.State, opt => opt.MapFrom((src, dst) => new ReportFilterState
                {
                    SelectAllLevelsSeparately = src.WithHighLevel.HasValue && src.WithMediumLevel.HasValue
                                                                           && src.WithLowLevel.HasValue && src.WithPotentialLevel.HasValue,
                    SelectAllConfirmationStatusSeparately = src.WithUndefinedStatus.HasValue && src.WithConfirmedStatus.HasValue
                                                                                              && src.WithConfirmedAutoStatus.HasValue && src.WithRejectedStatus.HasValue,
                    SelectAllExploitationConditionSeparately = src.WithoutConditions.HasValue && src.WithConditions.HasValue,
                    SelectAllSuppressStatusSeparately = src.WithSuppressed.HasValue && src.WithNonSuppressed.HasValue,
                    SelectAllScanModeSeparately = src.WithFoundFromEntryPoint.HasValue && src.WithFoundFromPublicMethods.HasValue
                                                                                      && src.WithFoundFromRootFunction.HasValue && src.WithFoundFromOther.HasValue,
                    SelectAllActualStatusSeparately = src.WithFoundInCurrentScan.HasValue && src.WithFoundInPreviousScan.HasValue
                }));
        }
    }
}
