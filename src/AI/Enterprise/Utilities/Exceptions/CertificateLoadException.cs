using System;

namespace AI.Enterprise.Utilities.Exceptions;

/// <summary>
/// Certificate load exception class
/// </summary>
public class CertificateLoadException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CertificateLoadException"/> class
    /// </summary>
    public CertificateLoadException()
    {
            
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CertificateLoadException"/> class
    /// </summary>
    public CertificateLoadException(string message)
        : base(message)
    {

    }
        
    /// <summary>
    /// Initializes a new instance of the <see cref="CertificateLoadException"/> class
    /// </summary>
    public CertificateLoadException(string message, Exception innerException)
        : base(message, innerException)
    {

    }
}
