/*
 * Holds a Consul address and an access token as plain strings.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class ConsulSettings
{
    public string Uri { get; set; }

    public string Token { get; set; }
}
