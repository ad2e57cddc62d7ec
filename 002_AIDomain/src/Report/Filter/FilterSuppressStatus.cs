namespace AI.Domain.Report.Filter
{
    public enum FilterSuppressStatus
    {
        All
    }
}
