/*
 * Classifies exceptions from HTTP calls and searches the whole InnerException chain, so wrapped
 * failures are still recognized. The connection-closed check reads the WebException status. The
 * two status-code checks prefer HttpRequestException.StatusCode and fall back to the response held
 * by a WebException.
 */
using System;
using System.Net;

namespace AI.Enterprise.API.Client.Helpers;

public static class HttpExceptionExtensions
{
    public static bool IsConnectionClosedException(this Exception exception)
    {
        var webException = ExtractExceptionOf<WebException>(exception);

        return webException != null && IsInvalidWebExceptionStatus(webException.Status);
    }

    public static bool IsProxyAuthenticationRequiredException(this Exception exception)
    {
        return CheckWebExceptionStatusCode(exception, code => code == HttpStatusCode.ProxyAuthenticationRequired);
    }


    public static bool IsInternalServerException(this Exception exception)
    {
        // Any status above 499 counts, so 500 and 503 give true and 499 gives false.
        return CheckWebExceptionStatusCode(exception, code => (int)code > 499);
    }

    private static bool CheckWebExceptionStatusCode(Exception exception, Func<HttpStatusCode, bool> statusCodePredicate)
    {
        // HttpClient reports the status on HttpRequestException (HttpClientHelper puts it there).
        if (ExtractExceptionOf<System.Net.Http.HttpRequestException>(exception)?.StatusCode is { } statusCode)
        {
            return statusCodePredicate(statusCode);
        }

        // Also reached when an HttpRequestException is found but has no status code. Then the
        // first WebException in the chain decides, and the result is false if it holds no
        // HttpWebResponse.
        var webException = ExtractExceptionOf<WebException>(exception);

        if (webException?.Response is HttpWebResponse response)
        {
            return statusCodePredicate(response.StatusCode);
        }

        return false;
    }

    private static bool IsInvalidWebExceptionStatus(WebExceptionStatus status)
    {
        return status is WebExceptionStatus.ConnectFailure or WebExceptionStatus.KeepAliveFailure or WebExceptionStatus.ConnectionClosed;
    }

    private static T? ExtractExceptionOf<T>(Exception? ex)
        where T : Exception
    {
        // Recursion ends at the outermost match or at the end of the chain, where null is
        // returned.
        if (ex == null)
            return null;

        if (ex is T exception)
            return exception;

        return ExtractExceptionOf<T>(ex.InnerException);
    }
}
