namespace Messages.DataContracts.GlobalSettings
{
    /// <summary>
    /// Server-wide switches that relax matching when scan results are compared.
    /// </summary>
    public class GlobalScanSettings
    {
        public bool IgnoreLineNumbersOnDiff { get; set; }
        public bool IgnoreAdditionalConditionOnDiff { get; set; }
    }
}
