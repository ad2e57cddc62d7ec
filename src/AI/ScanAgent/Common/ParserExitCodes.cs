/*
 * Integer exit codes for command-line parsing outcomes: 0 for success, and 1 to 4 for help
 * requests and failures.
 */
namespace AI.ScanAgent.Common
{
    public static class ParserExitCodes
    {
        public const int Ok = 0;
        public const int HelpRequested = 1;
        public const int MissedOptionValue = 2;
        public const int InvalidArgument = 3;
        public const int UnknownError = 4;
    }
}
