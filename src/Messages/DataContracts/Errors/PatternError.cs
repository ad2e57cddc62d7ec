/*
 * Locates a problem with a pattern in a file by start and end line and column plus a Message, all
 * set by the only constructor.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class PatternError : ErrorBase
    {
        /// <summary>
        /// Order here is line, column, endLine, endColumn, unlike FileNotFoundError's
        /// lines-then-columns order; mixing them up still compiles.
        /// </summary>
        public PatternError(string file, string pattern, int line, int column, int endLine, int endColumn, string message)
        {
            File = file;
            Pattern = pattern;
            Line = line;
            Column = column;
            EndLine = endLine;
            EndColumn = endColumn;
            Message = message;
        }

        public string File { get; set; }

        public string Pattern { get; set; }

        public int Line { get; set; }

        public int Column { get; set; }

        public int EndLine { get; set; }

        public int EndColumn { get; set; }

        public string Message { get; set; }
    }
}
