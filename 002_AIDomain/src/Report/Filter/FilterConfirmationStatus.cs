namespace AI.Domain.Report.Filter
{
    public enum FilterConfirmationStatus
    {
        All
    }
}
