/*
 * Sealed exception for denied access, carrying only an optional message.
 */
using System;

namespace AI.Enterprise.Contracts.ApiException;

public sealed class ForbiddenAccessException : Exception
{
    public ForbiddenAccessException()
    {
    }

    public ForbiddenAccessException(string message)
        : base(message)
    {
    }
}
