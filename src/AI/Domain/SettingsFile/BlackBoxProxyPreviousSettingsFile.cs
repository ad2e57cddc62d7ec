/*
 * A settings-file class for previous black-box proxy settings; it has no properties.
 */
namespace AI.Domain.SettingsFile
{
    public sealed class BlackBoxProxyPreviousSettingsFile
    {
    }
}
