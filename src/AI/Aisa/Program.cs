using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;

namespace AI.Aisa
{
    /// <summary>
    /// The console client's start: its command line (AisaCommands) runs on the scan agent's runner.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var exitCode = ScanConsoleRunner.PrepareAisa(args);
            return exitCode != ParserExitCodes.Ok ? exitCode : ScanAgent.Program.Run();
        }
    }
}
