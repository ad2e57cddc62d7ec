/*
 * An Exception subclass that adds no members; its three constructors pass an optional message and
 * inner exception straight to the base class.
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
