/*
 * Supplies the URL of an API as a string.
 */
namespace AI.Enterprise.Configuration.Providers
{
    public interface IApiUrlProvider
    {
        string ApiUrl { get; }
    }
}
