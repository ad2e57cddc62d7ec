namespace AI.Domain.Report.Filter
{
    public enum FilterSourceType
    {
        All
    }
}
