/*
 * Configuration provider that loads key-value pairs over HTTP from the settings service.
 */
using AI.Enterprise.Hosting.SettingServiceAsConfiguration;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace AI.Enterprise.Hosting.SettingsServiceAsConfiguration
{
    public class SettingsServiceConfigurationProvider : ConfigurationProvider
    {
        public SettingsServiceConfigurationSource Source { get; }

        public SettingsServiceConfigurationProvider(SettingsServiceConfigurationSource source)
        {
            Source = source;
        }

        public override void Load()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    client.BaseAddress = new Uri(Source.BaseAddress);
                    var response = Task.Run(async () => await client.GetAsync("api/usercredentials")).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) return;

                    var json = Task.Run(async () => await response.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                    // Expects a JSON array of objects with Item1 and Item2, stored as key and
                    // value; a repeated key keeps its last value.
                    foreach (var item in JsonConvert.DeserializeObject<IEnumerable<Tuple<string, string>>>(json))
                    {
                        this.Set(item.Item1, item.Item2);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as a bad address or bad JSON, is only written to the
                    // console, and the keys set so far are kept.
                    Console.WriteLine(ex);
                }
            }
        }
    }
}
