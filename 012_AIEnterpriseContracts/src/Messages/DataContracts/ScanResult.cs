namespace Messages.DataContracts
{
    public class ScanResult
    {
    }
}
