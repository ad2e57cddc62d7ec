// Stand-in for the Consul client library (not served by NuGet): one key and its raw value.
namespace Consul
{
    public class KVPair
    {
        public string Key { get; set; }

        public byte[] Value { get; set; }
    }
}
