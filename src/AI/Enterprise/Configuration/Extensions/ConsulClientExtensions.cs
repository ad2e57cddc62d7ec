/*
 * Lets Consul call results be chained with a check that throws a plain Exception, carrying the
 * message and status code, unless the status is 200 OK.
 */
using System.Net;
using System;
using Consul;

namespace AI.Enterprise.Configuration.Extensions;

public static class ConsulClientExtensions
{
    public static TResult CheckForSuccess<TResult>(this TResult result, string errorMessage) where TResult : ConsulResult
    {
        // Any other status, including other 2xx codes, counts as a failure.
        if (result.StatusCode != HttpStatusCode.OK)
        {
            throw new Exception($"{errorMessage}. Status code: {result.StatusCode}");
        }

        return result;
    }
}
