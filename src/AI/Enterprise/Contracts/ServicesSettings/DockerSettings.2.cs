/*
 * Holds a Docker host and two ports, one for the public API and UI and one for HTTP.
 */
namespace AI.Enterprise.Contracts.ServicesSettings;

public class DockerSettings
{
    public string Host { get; set; }

    public ushort PublicApiAndUiPort { get; set; }

    public ushort HttpPort { get; set; }
}
