/*
 * Signals that the localization resources for a culture could not be located or opened, and offers
 * the usual exception constructors.
 */
using System.Runtime.Serialization;

namespace AI.Localization.Providers.Exceptions;

[Serializable]
public sealed class LocalizationException : Exception
{
    public LocalizationException()
    {
    }

    public LocalizationException(string message)
        : base(message)
    {
    }

    public LocalizationException(string message, Exception inner)
        : base(message, inner)
    {
    }

    /// <summary>
    /// Restores the exception during runtime serialization, pairing with the Serializable
    /// attribute.
    /// </summary>
    private LocalizationException(SerializationInfo serializationInfo, StreamingContext streamingContext)
        : base(serializationInfo, streamingContext)
    {
    }
}
