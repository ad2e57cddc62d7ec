/*
 * Docker host name with ports for the public API and UI and for HTTP.
 */
namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class DockerSettings
    {
        public string Host { get; set; } = null!;
        public ushort PublicApiAndUiPort { get; set; }
        public ushort HttpPort { get; set; }
    }
}
