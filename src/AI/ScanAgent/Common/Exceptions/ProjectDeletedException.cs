/*
 * Sealed exception for a deleted project; the parameterless constructor chains to the message
 * constructor, so both go through one base call.
 */
namespace AI.ScanAgent.Common.Exceptions
{
    public sealed class ProjectDeletedException : Exception
    {
        public ProjectDeletedException() : this(string.Empty)
        {

        }

        public ProjectDeletedException(string message) : base(message)
        {

        }
    }
}
