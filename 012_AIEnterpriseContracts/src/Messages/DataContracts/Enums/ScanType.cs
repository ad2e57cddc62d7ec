namespace Messages.DataContracts.Enums
{
    public enum ScanType
    {
        ChangeScan,
        PolicyManagerRuleValidation
    }
}
