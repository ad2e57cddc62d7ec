/*
 * Holds report filter criteria: enum filters, boolean hide and by flags, type and language lists,
 * path, pattern, limit and a selection state, plus a shared static default built by
 * CreateDefaultFilter.
 */
using AI.Domain.ScanSettings.Enums;

namespace AI.Domain.Report.Filter;

public sealed class ReportFilter
{
    public FilterLevel IssueLevel { get; set; }
    public FilterConfirmationStatus ConfirmationStatus { get; set; }
    public FilterExploitationCondition ExploitationCondition { get; set; }
    public FilterSuppressStatus SuppressStatus { get; set; }
    public FilterSourceType SourceType { get; set; }
    public FilterScanMode ScanMode { get; set; }
    public FilterActualStatus ActualStatus { get; set; }
    /// <summary>
    /// Types, Path and Pattern start empty rather than null, but Languages starts null unless set,
    /// as CreateDefaultFilter does.
    /// </summary>
    public IReadOnlyCollection<string> Types { get; set; } = Array.Empty<string>();
    public ProgrammingLanguageGroup[] Languages { get; set; }
    public bool HideSecondOrder { get; set; }
    public bool HideSuspected { get; set; }
    public bool ByFavorite { get; set; }
    public bool ByBestPlaceToFix { get; set; }

    public string Path { get; set; } = string.Empty;

    public string Pattern { get; set; } = string.Empty;
    public int Limit { get; set; }
    public ReportFilterState State { get; set; } = ReportFilterState.Default;

    /// <summary>
    /// Sets each enum filter to All and each collection to empty; State is not assigned here, so it
    /// keeps its initializer, the shared ReportFilterState.Default object.
    /// </summary>
    private static ReportFilter CreateDefaultFilter()
    {
        return new ReportFilter
        {
            IssueLevel = FilterLevel.All,
            ConfirmationStatus = FilterConfirmationStatus.All,
            ExploitationCondition = FilterExploitationCondition.All,
            SuppressStatus = FilterSuppressStatus.All,
            SourceType = FilterSourceType.All,
            ScanMode = FilterScanMode.All,
            ActualStatus = FilterActualStatus.All,
            Languages = [],
            HideSecondOrder = false,
            HideSuspected = false,
            ByFavorite = false,
            ByBestPlaceToFix = false,
            Types = [],
            Path = string.Empty,
            Pattern = string.Empty,
            Limit = 0
        };
    }

    /// <summary>
    /// Built once when the type initializes; every reader of Default gets that same object until
    /// something assigns a new one.
    /// </summary>
    public static ReportFilter Default { get; set; } = CreateDefaultFilter();
}
