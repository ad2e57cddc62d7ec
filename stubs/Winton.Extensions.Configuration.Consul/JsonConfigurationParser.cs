// Stand-in for Winton.Extensions.Configuration.Consul (not served by NuGet): reads a JSON value
// into configuration keys ("a:b:c"), handing on to the JSON configuration provider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;

namespace Winton.Extensions.Configuration.Consul
{
    public class JsonConfigurationParser
    {
        public IDictionary<string, string> Parse(Stream stream) =>
            new ConfigurationBuilder().AddJsonStream(stream).Build()
                .AsEnumerable()
                .Where(x => x.Value != null)
                .ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase);
    }
}
