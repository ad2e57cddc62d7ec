using System;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using AI.ScanAgent.Common.Services;

namespace AI.ScanAgent
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var exitCode = ScanConsoleRunner.PrepareAgent(args);
            if (exitCode != ParserExitCodes.Ok)
            {
                return exitCode;
            }

            if (CommandParameters.Version)
            {
                foreach (var version in new VersionProvider().GetComponentVersions().Values)
                {
                    Console.WriteLine(version);
                }
            }

            return exitCode;
        }
    }
}
