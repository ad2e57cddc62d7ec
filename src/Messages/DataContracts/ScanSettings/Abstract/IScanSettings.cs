using Messages.DataContracts.ScanSettings.Settings;

namespace Messages.DataContracts.ScanSettings.Abstract
{
    /// <summary>
    /// Scan settings of a project as the scan engine reads them.
    /// </summary>
    public interface IScanSettings
    {
        string Name { get; }

        CommonSettings Common { get; }
    }
}
