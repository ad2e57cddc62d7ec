namespace AI.Domain.Report.Filter
{
    public enum FilterLevel
    {
        All
    }
}
