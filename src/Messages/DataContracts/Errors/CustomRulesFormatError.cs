/*
 * Marks a span with four int bounds. Its sole constructor takes beginLine, endLine, beginColumn,
 * endColumn, both lines before both columns, an order easy to swap silently.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class CustomRulesFormatError : ErrorBase
    {
        public CustomRulesFormatError(int beginLine, int endLine, int beginColumn, int endColumn)
        {
            BeginLine = beginLine;
            EndLine = endLine;
            BeginColumn = beginColumn;
            EndColumn = endColumn;
        }

        public int BeginLine { get; set; }

        public int EndLine { get; set; }

        public int BeginColumn { get; set; }

        public int EndColumn { get; set; }
    }
}
