using System.IO;
using Newtonsoft.Json;

namespace Utilities.Common.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Reads JSON from the stream's current position into a T; the stream stays open.
        /// </summary>
        public static T DeserializeFromStream<T>(this Stream stream)
        {
            using var reader = new StreamReader(stream, leaveOpen: true);
            using var jsonReader = new JsonTextReader(reader);
            return JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
        }
    }
}
