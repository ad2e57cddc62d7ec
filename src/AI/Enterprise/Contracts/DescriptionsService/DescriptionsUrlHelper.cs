/*
 * Holds relative paths and names for data feed and light host endpoints, each path built by
 * joining a base segment and a name with a slash.
 */
namespace AI.Enterprise.Contracts.DescriptionsService
{
    public static class DescriptionsUrlHelper
    {
        public const string FeedProxyUrl = "api/DataFeeds";

        /// <summary>
        /// In an interpolated string, %d is plain text, so it stays literal here for later
        /// substitution.
        /// </summary>
        public static string BaseJsonFeedUrl => $"{FeedProxyUrl}/%d.json.gz";

        public const string ModifiedJsonFeedName = "modified.json.gz";
        public static string ModifiedJsonFeedUrl => $"{FeedProxyUrl}/{ModifiedJsonFeedName}";

        public const string ModifiedMetaFeedName = "modified.meta";

        public const string RetireJsFeedName = "jsrepository.json";
        public static string RetireJsFeedUrl => $"{FeedProxyUrl}/{RetireJsFeedName}";

        /// <summary>
        /// Light host paths are built on this segment, not on the data feed base.
        /// </summary>
        public const string LightHostUrl = "lightHost";
        public const string LightResourseName = "resourses";
        public static string LightResoursesUrl => $"{LightHostUrl}/{LightResourseName}";

        public const string LightLoadFeedsName = "loadFeeds";
        public static string LightLoadFeedsUrl => $"{LightHostUrl}/{LightLoadFeedsName}";

        public const string LightIsLoadingName = "isLoading";
        public static string LightIsLoadingUrl => $"{LightHostUrl}/{LightIsLoadingName}";
    }
}
