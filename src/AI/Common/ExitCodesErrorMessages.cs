namespace AI.Common
{
    /// <summary>
    /// Fixed messages shown for exit conditions.
    /// </summary>
    public static class ExitCodesErrorMessages
    {
        /// <summary>
        /// The another agent instance is running message.
        /// </summary>
        public const string AnotherAgentInstanceIsRunningMessage = "Another agent process is running";
    }
}
