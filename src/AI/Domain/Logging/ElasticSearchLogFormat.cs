/*
 * The log formats named for ElasticSearch: Normal, which is 0 and the default, then Plain and
 * Json.
 */
namespace AI.Domain.Logging
{
    public enum ElasticSearchLogFormat
    {
        Normal,
        Plain,
        Json
    }
}
