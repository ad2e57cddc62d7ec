namespace AI.Enterprise.Models.GlobalSettings
{
    /// <summary>
    /// The server's proxy settings as clients read and write them, member for member the stored
    /// <see cref="Messages.DataContracts.GlobalSettings.ProxySettings"/>.
    /// </summary>
    public class ProxySettingsModel
    {
    }
}
