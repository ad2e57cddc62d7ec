/*
 * Metadata of a server configuration parameter; it declares no members.
 */
namespace AI.Enterprise.Contracts.Update
{
    public class ServerConfigParameterMetadata
    {
    }
}
