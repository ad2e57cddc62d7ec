namespace AI.Domain.Report.Filter
{
    public enum FilterScanMode
    {
        All
    }
}
