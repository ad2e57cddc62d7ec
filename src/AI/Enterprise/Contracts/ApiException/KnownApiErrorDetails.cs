/*
 * String key "exceptionMessage" for API error detail entries.
 */
namespace AI.Enterprise.Contracts.ApiException
{
    public static class KnownApiErrorDetails
    {
        public const string SourceExceptionMessageKey = "exceptionMessage";
    }
}
