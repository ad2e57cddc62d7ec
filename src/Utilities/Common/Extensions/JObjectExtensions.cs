using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Utilities.Common.Extensions
{
    public static class JObjectExtensions
    {
        /// <summary>
        /// The object's JSON text in the given encoding, read from the start.
        /// </summary>
        public static Stream ToStream(this JObject value, Encoding encoding) => new MemoryStream(encoding.GetBytes(value.ToString()));
    }
}
