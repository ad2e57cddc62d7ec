/*
 * Builds configuration key paths for Kestrel endpoint URLs and for the Kestrel section, optionally
 * nested under a service's section. Each method returns the bare path for ServiceType.None and
 * otherwise puts the enum member's name and a colon in front. For example, GetHttpUriConfigPath
 * gives "Kestrel:EndPoints:Http:Url" for None and "<name>:Kestrel:EndPoints:Http:Url" for any
 * other value.
 */
namespace AI.Enterprise.Configuration;

public static class KestrelEndpointHttpsPathsKeeper
{
    /// <summary>
    /// Last segment shared by the URL paths; GetUriConfigPath uses it alone as the top-level key.
    /// </summary>
    private const string UriPath = "Url";
    private const string KestrelHttpsEndpoint = "Kestrel:EndPoints:HttpsInlineCertStore";
    private const string KestrelHttpEndpoint = "Kestrel:EndPoints:Http";

    public static string GetHttpsUriConfigPath(ServiceType serviceType = ServiceType.None) =>
        serviceType is not ServiceType.None ? $"{serviceType}:{KestrelHttpsEndpoint}:{UriPath}" : "Kestrel:EndPoints:HttpsInlineCertStore:Url";

    public static string GetHttpUriConfigPath(ServiceType serviceType = ServiceType.None) =>
        serviceType is not ServiceType.None ? $"{serviceType}:{KestrelHttpEndpoint}:{UriPath}" : "Kestrel:EndPoints:Http:Url";

    public static string GetUriConfigPath(ServiceType serviceType = ServiceType.None) =>
        serviceType is not ServiceType.None ? $"{serviceType}:{UriPath}" : UriPath;

    public static string GetKestrelConfigPath(ServiceType serviceType = ServiceType.None) =>
        serviceType is not ServiceType.None ? $"{serviceType}:Kestrel" : "Kestrel";
}
