/*
 * Carries an HTTP status code and an optional ApiErrorModel alongside the exception message, and
 * also stores both in Exception.Data so they survive serialization. Every public constructor
 * routes into the main constructor, which sets the two properties and adds the matching Data
 * entries. The private serialization constructor rebuilds the properties from those same Data
 * entries. An extension method recognises the not-found case.
 */
using System;
using System.Collections;
using System.Net;
using System.Runtime.Serialization;


#pragma warning disable CA1032 // Implement standard exception constructors

namespace AI.Enterprise.Contracts.ApiException;

[Serializable]
public sealed class EnterpriseApiException : Exception
{
    /// <summary>
    /// Reads back the StatusCode and ErrorModel entries that the main constructor put in Data,
    /// which the base Exception serializes under the "Data" key.
    /// </summary>
    private EnterpriseApiException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        var data = (IDictionary)info.GetValue("Data", typeof(object));
        StatusCode = (HttpStatusCode)data["StatusCode"];
        ErrorModel = (ApiErrorModel)data["ErrorModel"];
    }

    public EnterpriseApiException(
        string message,
        HttpStatusCode statusCode = HttpStatusCode.BadRequest,
        ApiErrorModel errorModel = null,
        Exception innerException = null)
        : base(message ?? string.Empty, innerException)
    {
        StatusCode = statusCode;
        ErrorModel = errorModel;

        // A null or empty message leaves the model's Details untouched, as with the model-only and
        // inner-exception overloads. Any other message overwrites an existing exceptionMessage
        // detail.
        if (!string.IsNullOrEmpty(message) && ErrorModel != null)
        {
            ErrorModel.Details["exceptionMessage"] = message;
        }

        Data.Add(nameof(StatusCode), StatusCode);
        Data.Add(nameof(ErrorModel), ErrorModel);
    }

    public EnterpriseApiException(
        string message,
        ApiErrorType errorType,
        HttpStatusCode statusCode = HttpStatusCode.BadRequest)
        : this(
            message,
            statusCode,
            new ApiErrorModel(errorType)
        )
    {
    }

    public EnterpriseApiException(ApiErrorModel errorModel, HttpStatusCode statusCode = HttpStatusCode.BadRequest)
        : this(
            null,
            statusCode,
            errorModel
        )
    {
    }

    public EnterpriseApiException(ApiErrorType errorType, HttpStatusCode statusCode = HttpStatusCode.BadRequest)
        : this(
            new ApiErrorModel(errorType),
            statusCode
        )
    {
    }

    public EnterpriseApiException(ApiErrorType errorType, Exception ex)
        : this(
            string.Empty,
            HttpStatusCode.BadRequest,
            new ApiErrorModel(errorType),
            ex
        )
    {
    }

    public HttpStatusCode StatusCode { get; }

    public ApiErrorModel ErrorModel { get; }
}

public static class EnterpriseApiExceptionExtension
{
    /// <summary>
    /// Returns false for null and for any other exception type or status code.
    /// </summary>
    public static bool IsEnterpriseNotFoundException(this Exception exception)
        => exception is EnterpriseApiException { StatusCode: HttpStatusCode.NotFound };
}
