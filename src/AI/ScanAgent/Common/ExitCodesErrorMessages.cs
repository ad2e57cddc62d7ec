/*
 * Holds the shared message text for when another agent process is already running.
 */
namespace AI.ScanAgent.Common
{
    public static class ExitCodesErrorMessages
    {
        public const string AnotherAgentInstanceIsRunningMessage = "Another agent process is running";
    }
}
