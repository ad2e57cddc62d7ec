namespace AI.Domain.Report.Filter
{
    public enum FilterActualStatus
    {
        All
    }
}
