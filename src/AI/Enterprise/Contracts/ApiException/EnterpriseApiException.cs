using System;
using System.Net;
using System.Runtime.Serialization;
using AI.Domain.API.Error;
using AI.Enterprise.Models.API.Error;

namespace AI.Enterprise.Contracts.ApiException
{
    /// <summary>
    /// Exception to be used in tasks that transition from API controller level to lower level services to avoid the dependencies on HTTP status codes in lower layers.
    /// It bears the HTTP status code of the thrown error to be re-used at API level for HTTP error response status code for these errors.
    /// </summary>
    [Serializable]
    public sealed class EnterpriseApiException : Exception
    {
        /// <summary>
        /// StatusCode and ErrorModel are restored from the serialized Data dictionary, where the
        /// public constructor stored them.
        /// </summary>
        private EnterpriseApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            var data = (System.Collections.IDictionary) info.GetValue("Data", typeof(object))!;
            StatusCode = (HttpStatusCode) data[nameof(StatusCode)]!;
            ErrorModel = (ApiErrorModel) data[nameof(ErrorModel)]!;
        }

        public EnterpriseApiException(
            string? message,
            HttpStatusCode statusCode = HttpStatusCode.BadRequest,
            ApiErrorModel? errorModel = null,
            Exception? innerException = null)
            : base(message ?? string.Empty, innerException)
        {
            StatusCode = statusCode;
            // ErrorModel stays null when no model is passed. Details are enriched only when a
            // model exists.
            ErrorModel = errorModel!;

            if (!string.IsNullOrEmpty(message) && ErrorModel != null)
            {
                // This overwrites any exceptionMessage entry that already exists in the details.
                ErrorModel.Details["exceptionMessage"] = message;
            }

            // Storing both values in Data lets the serialization constructor above read them back.
            Data.Add(nameof(StatusCode), StatusCode);
            Data.Add(nameof(ErrorModel), ErrorModel);
        }

        public EnterpriseApiException(
            string message,
            ApiErrorType errorType,
            HttpStatusCode statusCode = HttpStatusCode.BadRequest)
            : this(message, statusCode, new ApiErrorModel(errorType))
        {
        }

        /// <summary>
        /// With a null message the base message becomes empty and Details is left unchanged.
        /// </summary>
        public EnterpriseApiException(
            ApiErrorModel errorModel,
            HttpStatusCode statusCode = HttpStatusCode.BadRequest)
            : this(null, statusCode, errorModel)
        {
        }

        public EnterpriseApiException(
            ApiErrorType errorType,
            HttpStatusCode statusCode = HttpStatusCode.BadRequest)
            : this(new ApiErrorModel(errorType), statusCode)
        {
        }

        /// <summary>
        /// Passing an empty message means Details gets no exceptionMessage entry, and the status is
        /// always BadRequest.
        /// </summary>
        public EnterpriseApiException(
            ApiErrorType errorType,
            Exception ex)
            : this(
                string.Empty,
                HttpStatusCode.BadRequest,
                new ApiErrorModel(errorType),
                ex)
        {
        }

        public HttpStatusCode StatusCode { get; }

        public ApiErrorModel ErrorModel { get; }
    }
}
