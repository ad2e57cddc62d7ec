// Plain stand-in for the Sapera LT SDK; see SapManager.cs.
namespace DALSA.SaperaLT.SapClassBasic
{
    public class SapLocation
    {
        public SapLocation(string serverName, int resourceIndex)
        {
            ServerName = serverName;
            ResourceIndex = resourceIndex;
        }

        internal string ServerName { get; }

        internal int ResourceIndex { get; }
    }
}
