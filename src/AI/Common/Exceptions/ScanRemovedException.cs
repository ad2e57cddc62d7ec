/*
 * Sealed parameterless exception that GetErrorExitCode maps to exit 13.
 */
using System;

namespace AI.Common.Exceptions
{
    public sealed class ScanRemovedException : Exception
    {
        public ScanRemovedException()
        {
        }
    }
}
