namespace Messages.DataContracts.Enums
{
    public enum ScanType
    {
        // The kind of scan the agent asks for (--full-scan, or --incremental by default).
        Full,
        Incremental,
        ChangeScan,
        PolicyManagerRuleValidation
    }
}
