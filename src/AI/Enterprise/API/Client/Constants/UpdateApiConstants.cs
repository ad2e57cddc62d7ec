/*
 * Route names for the static update page API, where the stop and status routes append their name
 * constants to the base path.
 */
namespace AI.Enterprise.API.Client.Constants;

public static class UpdateApiConstants
{
    public const string StaticUpdatePageName = "staticUpdatePage";
    public const string StaticPageRoute = "api/staticUpdatePage";
    public const string StaticPageStopName = "stop";
    /// <summary>
    /// Computed on each access, giving api/staticUpdatePage/stop.
    /// </summary>
    public static string StaticPageStopRoute => $"api/staticUpdatePage/{StaticPageStopName}";
    public const string StatusName = "status";
    public static string StaticPageStatusRoute => $"api/staticUpdatePage/{StatusName}";
}
