/*
 * Exception type that carries only an optional message, with no status code or error model.
 */
using System;

namespace AI.Enterprise.Contracts.ApiException
{
    public sealed class ForbiddenAccessException : Exception
    {
        public ForbiddenAccessException()
        {
        }

        public ForbiddenAccessException(string? message) :
            base(message)
        {
        }
    }
}
