// Stand-in for the Consul client library (not served by NuGet): one key-value operation of a
// transaction; the verb is one of Consul's ("set", "delete", "cas", ...).
namespace Consul
{
    public class KVTxnOp
    {
        public KVTxnOp(string key, string verb)
        {
            Key = key;
            Verb = verb;
        }

        public string Key { get; }

        public string Verb { get; }

        public byte[] Value { get; set; }
    }
}
