/*
 * Plain settings object with three URL strings for a CVE feed, each null until set.
 */
using AI.Enterprise.Models;

namespace AI.Enterprise.Contracts.ServicesSettings
{
    public class BaseCveFeedSettings
    {
        public string ModifiedUrl { get; set; }
        public string BaseUrl { get; set; }
        public string RetireJsUrl { get; set; }
    }
}
