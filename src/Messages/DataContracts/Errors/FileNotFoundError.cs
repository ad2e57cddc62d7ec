/*
 * Ties a missing Value in File to a text span and a Message, all filled by one constructor with no
 * parameterless overload.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class FileNotFoundError : ErrorBase
    {
        /// <summary>
        /// Bounds go beginLine, endLine, beginColumn, endColumn; since all four are int, a swapped
        /// pair still compiles.
        /// </summary>
        public FileNotFoundError(string value, string file, int beginLine, int endLine, int beginColumn, int endColumn, string message)
        {
            Value = value;
            File = file;
            BeginLine = beginLine;
            EndLine = endLine;
            BeginColumn = beginColumn;
            EndColumn = endColumn;
            Message = message;
        }

        public string Value { get; set; }

        public string File { get; set; }

        public int BeginLine { get; set; }

        public int EndLine { get; set; }

        public int BeginColumn { get; set; }

        public int EndColumn { get; set; }

        public string Message { get; set; }
    }
}
