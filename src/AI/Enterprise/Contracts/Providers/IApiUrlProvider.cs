/*
 * Exposes one read-only API URL string that implementations supply.
 */
namespace AI.Enterprise.Contracts.Providers
{
    public interface IApiUrlProvider
    {
        string ApiUrl { get; }
    }
}
