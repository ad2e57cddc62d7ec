namespace Messages.DataContracts.ScanError
{
    public enum ErrorLevel
    {
    }
}
