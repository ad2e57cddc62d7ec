/*
 * An empty settings class; it declares no switches of its own.
 */
namespace Messages.DataContracts.GlobalSettings
{
    public class ProxySettings
    {
    }
}
