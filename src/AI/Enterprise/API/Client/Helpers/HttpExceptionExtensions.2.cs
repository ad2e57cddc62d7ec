/*
 * Extension methods that classify failed web requests by finding the first WebException in an
 * exception's inner chain. The connection check uses its WebExceptionStatus, while the proxy and
 * server-error checks use the HTTP status of its response.
 */
using System;
using System.Net;

namespace AI.Enterprise.API.Client.Helpers;

public static class HttpExceptionExtensions
{
    public static bool IsConnectionClosedException(this Exception exception)
    {
        var webException = ExtractExceptionOf<WebException>(exception);
        return webException is not null && IsInvalidWebExceptionStatus(webException.Status);
    }
    
    public static bool IsProxyAuthenticationRequiredException(this Exception exception)
    {
        return CheckWebExceptionStatusCode(exception, static code => code == HttpStatusCode.ProxyAuthenticationRequired);
    }
    
    public static bool IsInternalServerException(this Exception exception)
    {
        // Any status above 499 counts, so 500 or 503 gives true and 499 gives false.
        return CheckWebExceptionStatusCode(exception, static code => (int) code > 499);
    }

    private static bool CheckWebExceptionStatusCode(Exception exception, Func<HttpStatusCode, bool> statusCodePredicate)
    {
        var webException = ExtractExceptionOf<WebException>(exception);
        // A missing WebException, or a response that is not an HttpWebResponse, yields false.
        if (webException?.Response is HttpWebResponse { } httpWebResponse)
        {
            return statusCodePredicate(httpWebResponse.StatusCode);
        }

        return false;
    }

    private static bool IsInvalidWebExceptionStatus(WebExceptionStatus status)
    {
        switch (status)
        {
            case WebExceptionStatus.ConnectFailure:
            case WebExceptionStatus.KeepAliveFailure:
            case WebExceptionStatus.ConnectionClosed:
                return true;
            default:
                return false;
        }
    }
    
    private static T? ExtractExceptionOf<T>(Exception? ex) where T : Exception
    {
        if (ex == null)
        {
            return null;
        }

        if (ex is T needed)
        {
            return needed;
        }

        // Checks the outer exception first, then recurses inward, so the outermost match wins;
        // null ends the chain.
        return ExtractExceptionOf<T>(ex.InnerException);
    }
}
