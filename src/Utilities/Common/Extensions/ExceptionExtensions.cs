using System;
using System.Threading.Tasks;

namespace Utilities.Common.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// True when the exception or one it wraps is a cancellation.
        /// </summary>
        public static bool IsCanceledException(this Exception exception)
        {
            OperationCanceledException canceled = null;
            return exception.TryGetExceptionOfType(ref canceled);
        }

        /// <summary>
        /// True when the exception or one it wraps is a T1 or a T2.
        /// </summary>
        public static bool IsExceptionOfType<T1, T2>(this Exception exception)
            where T1 : Exception
            where T2 : Exception
        {
            T1 first = null;
            T2 second = null;
            return exception.TryGetExceptionOfType(ref first) || exception.TryGetExceptionOfType(ref second);
        }

        /// <summary>
        /// Looks for an exception of type T in the exception, its inner exceptions and the
        /// exceptions an AggregateException holds; the first one found is put in found.
        /// </summary>
        public static bool TryGetExceptionOfType<T>(this Exception exception, ref T found)
            where T : Exception
        {
            switch (exception)
            {
                case null:
                    return false;
                case T match:
                    found = match;
                    return true;
                case AggregateException aggregate:
                    foreach (var inner in aggregate.InnerExceptions)
                    {
                        if (inner.TryGetExceptionOfType(ref found))
                        {
                            return true;
                        }
                    }

                    return false;
                default:
                    return exception.InnerException.TryGetExceptionOfType(ref found);
            }
        }
    }
}
