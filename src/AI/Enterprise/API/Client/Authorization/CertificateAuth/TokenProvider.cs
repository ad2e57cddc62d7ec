/*
 * Obtains and holds a login token for one scope from an AuthorizationClient built around a
 * certificate-based authorization provider. Create builds the provider and client, turns
 * certificate load failures into certificate or password exceptions, and hands the client to the
 * constructor, which can log in at once. RefreshTokenAsync replaces the stored token and the
 * subject read from it, while GetCurrentToken only returns whatever was last stored. Disposal
 * detaches the forwarded error handlers, logs the current token out and then runs DisposeHandler.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Jwt;
using Messages.Exceptions;
using Utilities.Common.Reliable;

// ReSharper disable once SuggestBaseTypeForParameter
namespace AI.Enterprise.API.Client.Authorization.CertificateAuth
{
    public class TokenProvider : ITokenProvider, IDisposable
    {
        private string _token;
        private readonly AuthorizationClient _authorizationClient;
        private readonly AuthScopeType _scopeType;

        public string CurrentSubject { get; private set; }

        public static ITokenProvider Create(
                        string authServiceUri, AuthScopeType scopeType, string certPath, string certPwd, RSA privateKey = null,
            Func<X509Certificate2, RSA, X509Certificate2> setPrivateKeyFunc = null, bool needRefreshTokenOnInit = true)
        {
            try
            {
                // Whitespace-only paths are rejected as well as null or empty ones; this exception
                // is not a CryptographicException, so neither catch below rewrites it.
                if (string.IsNullOrWhiteSpace(certPath))
                {
                    throw new ArgumentNullException("Certificate path");
                }
                var authorizationProvider =
                    new AuthorizationProviderByCertificate(authServiceUri, certPath, certPwd, privateKey,
                        setPrivateKeyFunc);
                var authorizationClient = new AuthorizationClient(authorizationProvider, (RetrySettings)null, false, false);
                return new TokenProvider(authorizationClient, scopeType, needRefreshTokenOnInit);
            }


            catch (CryptographicException) when (!File.Exists(certPath))

            {
                throw new InvalidCertificateException($"Certificate not found! Path='{certPath}'");
            }
            catch (CryptographicException ex) when ((ex.HResult & 0xFFFF) == unchecked((int)0x00000056))
            {
                throw new InvalidCertificatePasswordException("Certificate  password is not correct");
            }
        }


        public TokenProvider(AuthorizationClient authorizationClient, AuthScopeType scopeType, bool needRefreshTokenOnInit = true)
        {
            _authorizationClient = authorizationClient ?? throw new ArgumentNullException(nameof(authorizationClient));
            _scopeType = scopeType;
            // When false, no login happens here, and GetCurrentToken and CurrentSubject stay null
            // until RefreshTokenAsync is called.
            if (needRefreshTokenOnInit)
            {
                // Blocks until login finishes, so a login failure surfaces from the constructor
                // and from Create.
                RefreshTokenAsync(CancellationToken.None).GetAwaiter().GetResult();
            }
        }

        public string GetCurrentToken()
        {
            return _token;
        }

        public async Task RefreshTokenAsync(CancellationToken cancellationToken)
        {
            var token = await _authorizationClient.LoginAsync(_scopeType, cancellationToken).ConfigureAwait(false);
            // The token is stored before the subject is parsed, so if GetSubject throws, the new
            // token is kept while CurrentSubject still holds the previous value.
            _token = token;
            var reader = new TokenReader();
            CurrentSubject = reader.GetSubject(_token);
        }

        public Func<Exception, Task> ErrorHandler
        {
            // No local copy is kept: reads and writes go straight to the client, so a handler set
            // on the client elsewhere is seen here too.
            get => _authorizationClient.ErrorHandler;
            set => _authorizationClient.ErrorHandler = value;
        }

        public Func<Task<bool>> ProxyRequiredErrorHandler
        {
            get => _authorizationClient.ProxyRequiredErrorHandler;
            set => _authorizationClient.ProxyRequiredErrorHandler = value;
        }

        public Action DisposeHandler { get; set; }

        public void Dispose()
        {
            Dispose(true);
        }

        public ValueTask DisposeAsync()
        {
            return DisposeAsync(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Runs the async path to completion synchronously, so Dispose blocks until logout is
            // done.
            DisposeAsync(disposing).GetAwaiter().GetResult();
        }

        protected virtual async ValueTask DisposeAsync(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached before logout, and if LogoutAsync throws, DisposeHandler
                // is not invoked.
                ErrorHandler = null;
                ProxyRequiredErrorHandler = null;
                await _authorizationClient.LogoutAsync(_token).ConfigureAwait(false);
                DisposeHandler?.Invoke();
            }
        }
    }
}
