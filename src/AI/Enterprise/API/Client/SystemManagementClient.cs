/*
 * Calls system administration routes on the server: log download as a stream, server certificate
 * read and replace, and proxy settings read and write. The constructor builds a JWT authorization
 * provider and a compressor for the file-capable base and sets up the HTTP client from that
 * provider. Each method maps one call to one route.
 */
using AI.Enterprise.API.Client.Authorization;
using AI.Common.PathUtils;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Helpers;
using Utilities.Common.Compression;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts.GlobalSettings;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client
{
    public sealed class SystemManagementClient : BaseApiFileHttpClient
    {
        public SystemManagementClient( ITokenProvider tokenProvider, ILogger logger, string apiUrl ) : base(
            new AuthorizationProviderByJwtToken( tokenProvider, apiUrl ), new DotNetCompressor(), logger )
        {
            // Setup happens in the constructor, so the client is initialised before any request
            // method can run.
            InitializeHttpClient( AuthProvider );
        }

        public Task<Stream> GerServerLogsStreamAsync( DateTime? dateFrom, DateTime? dateTo,
            CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None )
        {
            // Dates are formatted as year-month-day, so any time part is dropped. A null date
            // leaves the parameter in the URL with an empty value, as in dateFrom=&dateTo=.
            return GetAsStreamAsync(
                $"api/logs?dateFrom={dateFrom?.ToString( "yyyy-MM-dd" )}&dateTo={dateTo?.ToString( "yyyy-MM-dd" )}",
                cancellationToken: cancellationToken, options: options );
        }

        public Task ChangeServerCertificateAsync( string certFilePath, string certPwd,
            CancellationToken cancellationToken = default )
        {
            // The certificate password travels as a query parameter that QueryHelper adds to the
            // route, while the certificate file itself is uploaded by POST.
            Dictionary<string, string> queryParameters = new()
            {
                [ "password" ] = certPwd
            };

            // The path string is converted with AsPath before upload. Unlike the other methods,
            // this one takes no InvokeOptions.
            return UploadFileAsync( QueryHelper.AddQueryString( "api/serverSettings/certificate", queryParameters ),
                certFilePath.AsPath(), null, HttpMethod.Post, cancellationToken: cancellationToken );
        }

        public Task<CertificateInfoModel> GerServerCertificateAsync( CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None )
        {
            return GetDataAsync<CertificateInfoModel>( "api/serverSettings/certificate",
                cancellationToken: cancellationToken, options: options );
        }

        public Task<ProxySettings> GetProxySettingsAsync( CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None )
        {
            return GetDataAsync<ProxySettings>( "api/serverSettings/proxy", cancellationToken: cancellationToken,
                options: options );
        }

        public Task SetProxySettingsAsync( ProxySettings proxySettings, CancellationToken cancellationToken = default,
            InvokeOptions options = InvokeOptions.None )
        {
            // New proxy settings are sent by POST to the same route that GetProxySettingsAsync
            // reads.
            return PostDataAsync( "api/serverSettings/proxy", proxySettings, cancellationToken: cancellationToken,
                options: options );
        }
    }
}
