/*
 * A read-only collection of error strings, replaced whole through its setter, null until set.
 */
using System.Collections.Generic;
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class YaraCompilationError : ErrorBase
    {
        public IReadOnlyCollection<string> CompilationErrors { get; set; }
    }
}
