/*
 * Six flags recording whether each filter group's options were selected separately, with a shared
 * default where all are false.
 */
namespace AI.Domain.Report.Filter;

public sealed class ReportFilterState
{
    /// <summary>
    /// Getter-only, but its flags are settable, and ReportFilter's State initializer references
    /// this same object.
    /// </summary>
    public static ReportFilterState Default { get; } = new ReportFilterState
    {
        SelectAllLevelsSeparately = false,
        SelectAllConfirmationStatusSeparately = false,
        SelectAllExploitationConditionSeparately = false,
        SelectAllSuppressStatusSeparately = false,
        SelectAllScanModeSeparately = false,
        SelectAllActualStatusSeparately = false,
    };

    public bool SelectAllLevelsSeparately { get; set; }
    public bool SelectAllConfirmationStatusSeparately { get; set; }
    public bool SelectAllExploitationConditionSeparately { get; set; }
    public bool SelectAllSuppressStatusSeparately { get; set; }
    public bool SelectAllScanModeSeparately { get; set; }
    public bool SelectAllActualStatusSeparately { get; set; }
}
