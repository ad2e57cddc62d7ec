// Small working replacement for the NLog.Targets.ElasticSearch package (not served), for
// src/AI/Domain/Logging/Extensions/LoggerConfigurationExtensions.
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using NLog.Layouts;

namespace NLog.Targets.ElasticSearch;

/// <summary>
/// Posts each event as one JSON document ("@timestamp", "level", "message" from Layout, and the
/// Fields) to "{Uri}/{Index}/_doc" of an Elasticsearch server. Uri is "host:port", with "http://"
/// assumed when the host has no scheme; index names are lower-cased, as Elasticsearch requires.
/// </summary>
public class ElasticSearchTarget : TargetWithLayout
{
    private static readonly HttpClient _httpClient = new HttpClient();

    public string Uri { get; set; }

    public Layout Index { get; set; }

    public IList<Field> Fields { get; set; } = new List<Field>();

    protected override void Write(LogEventInfo logEvent)
    {
        var document = new Dictionary<string, object>
        {
            ["@timestamp"] = logEvent.TimeStamp.ToUniversalTime().ToString("o"),
            ["level"] = logEvent.Level.Name,
            ["message"] = RenderLogEvent(Layout, logEvent)
        };

        foreach (var field in Fields)
        {
            document[field.Name] = RenderLogEvent(field.Layout, logEvent);
        }

        var server = Uri.Contains("://") ? Uri : "http://" + Uri;
        var index = RenderLogEvent(Index, logEvent).ToLowerInvariant();

        using var content = new StringContent(JsonConvert.SerializeObject(document), Encoding.UTF8, "application/json");
        using var response = _httpClient.PostAsync($"{server.TrimEnd('/')}/{index}/_doc", content).GetAwaiter().GetResult();
        response.EnsureSuccessStatusCode();
    }
}
