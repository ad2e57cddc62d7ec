// Stand-in for the Consul client library (not served by NuGet): why one operation of a refused
// transaction failed.
namespace Consul
{
    public class TxnError
    {
        public int OpIndex { get; set; }

        public string What { get; set; }
    }
}
