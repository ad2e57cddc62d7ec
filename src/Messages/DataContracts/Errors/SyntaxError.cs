/*
 * Records one point, a line and column, in a file, with actual and expected text and a message,
 * all set by one constructor.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class SyntaxError : ErrorBase
    {
        /// <summary>
        /// Unlike the span errors it takes a single position; actualValue precedes expectedValue,
        /// both plain strings, easy to swap.
        /// </summary>
        public SyntaxError(string file, int line, int column, string actualValue, string expectedValue, string message)
        {
            File = file;
            Line = line;
            Column = column;
            ActualValue = actualValue;
            ExpectedValue = expectedValue;
            Message = message;
        }

        public string File { get; set; }

        public int Line { get; set; }

        public int Column { get; set; }

        public string ActualValue { get; set; }

        public string ExpectedValue { get; set; }

        public string Message { get; set; }
    }
}
