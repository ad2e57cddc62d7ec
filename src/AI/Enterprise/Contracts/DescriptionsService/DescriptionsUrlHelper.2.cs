/*
 * Holds relative URL pieces for the data-feed proxy and the light host, with properties that join
 * a base segment and a name using a slash.
 */
namespace AI.Enterprise.Contracts.DescriptionsService;

public static class DescriptionsUrlHelper
{
    public const string FeedProxyUrl = @"api/DataFeeds";
    public const string ModifiedJsonFeedName = @"modified.json.gz";
    public const string ModifiedMetaFeedName = @"modified.meta";
    public const string RetireJsFeedName = @"jsrepository.json";

    public const string LightHostUrl = "lightHost";
    public const string LightResourseName = "resourses";
    public const string LightLoadFeedsName = "loadFeeds";
    public const string LightIsLoadingName = "isLoading";

    /// <summary>
    /// Yields api/DataFeeds/%d.json.gz. The %d stays literal, and string.Format would not replace
    /// it because .NET format items use braces.
    /// </summary>
    public static string BaseJsonFeedUrl => $@"{FeedProxyUrl}/%d.json.gz";

    public static string ModifiedJsonFeedUrl => $@"{FeedProxyUrl}/{ModifiedJsonFeedName}";

    public static string RetireJsFeedUrl => $@"{FeedProxyUrl}/{RetireJsFeedName}";

    /// <summary>
    /// Yields lightHost/resourses.
    /// </summary>
    public static string LightResoursesUrl => $@"{LightHostUrl}/{LightResourseName}";

    public static string LightLoadFeedsUrl => $@"{LightHostUrl}/{LightLoadFeedsName}";

    public static string LightIsLoadingUrl => $@"{LightHostUrl}/{LightIsLoadingName}";
}
