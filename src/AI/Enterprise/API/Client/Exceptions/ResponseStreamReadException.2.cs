/*
 * Exception type with the three usual constructors: no arguments, a message, or a message plus
 * wrapped inner exception.
 */
using System;

namespace AI.Enterprise.API.Client.Exceptions;

public class ResponseStreamReadException : Exception
{
    public ResponseStreamReadException()
    {
    }

    public ResponseStreamReadException(string message) : base(message)
    {
    }

    public ResponseStreamReadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
