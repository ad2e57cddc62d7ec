/*
 * Configuration provider that loads key/value pairs from an HTTP settings service when the
 * configuration is built. Load requests api/usercredentials relative to the source's BaseAddress,
 * blocks on the async calls, and copies each returned pair into the provider's data. A failed
 * status leaves the data untouched, and any exception is printed to the console instead of being
 * thrown.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace AI.Enterprise.Configuration;

public class SettingsServiceConfigurationProvider : ConfigurationProvider
{
    public SettingsServiceConfigurationProvider(SettingsServiceConfigurationSource source)
    {
        Source = source;
    }

    public SettingsServiceConfigurationSource Source { get; }

    public override void Load()
    {
        using var client = new HttpClient();

        try
        {
            client.BaseAddress = new Uri(Source.BaseAddress);
            var response = Task.Run(() => client.GetAsync("api/usercredentials")).GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
            {
                return;
            }

            var task = Task.Run(() => response.Content.ReadAsStringAsync());
            // The body is a JSON array of tuples; for example, [{"Item1":"A:B","Item2":"x"}] sets
            // key "A:B" to "x". A body of null makes the loop throw, and the catch below handles
            // that too.
            foreach (var configurationValue in JsonConvert.DeserializeObject<IEnumerable<Tuple<string, string>>>(task.GetAwaiter().GetResult()))
            {
                Set(configurationValue.Item1, configurationValue.Item2);
            }
        }
        catch (Exception e)
        {
            // Pairs set before a failure stay in the data.
            Console.WriteLine(e);
        }
    }
}
