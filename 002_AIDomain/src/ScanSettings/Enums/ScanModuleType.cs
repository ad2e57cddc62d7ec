namespace AI.Domain.ScanSettings.Enums
{
    public enum ScanModuleType
    {
    }
}
