/*
 * Sealed exception for a removed scan, with a parameterless constructor and a message constructor.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public sealed class ScanRemovedException : Exception
    {
        public ScanRemovedException()
        {
        }
        public ScanRemovedException(string message) : base(message)
        {
        }
    }
}
