/*
 * Holds error message text tied to exit codes, here the message for another running agent process.
 */
namespace AI.Common
{
    public static class ExitCodesErrorMessages
    {
        public const string AnotherAgentInstanceIsRunningMessage = "Another agent process is running";
    }
}
