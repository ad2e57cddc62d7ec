using System.Collections.Generic;

namespace AI.Enterprise.Contracts.ApiException
{
    /// <summary>
    /// Error body of an API answer: the error type and details such as "exceptionMessage".
    /// </summary>
    public class ApiErrorModel
    {
        public ApiErrorModel()
        {
        }

        public ApiErrorModel(ApiErrorType errorType)
        {
            ErrorType = errorType;
        }

        public ApiErrorType ErrorType { get; set; }

        public Dictionary<string, string> Details { get; set; } = new Dictionary<string, string>();
    }
}
