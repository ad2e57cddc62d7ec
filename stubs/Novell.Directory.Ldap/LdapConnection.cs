// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Protocols = System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap;

/// <summary>
/// An LDAP v3 connection with simple binds. Connect opens a connection to the server to check that
/// it answers (over SSL: that the handshake succeeds and the certificate callback accepts the
/// server's certificate); binds and searches then go through System.DirectoryServices.Protocols,
/// which runs them through the native libldap on Linux.
/// </summary>
public class LdapConnection : ILdapConnection
{
    public const int ScopeSub = 2;

    // libldap's option for checking the server certificate, and its value "never" (ldap.h)
    private const int LdapOptTlsRequireCert = 0x6006;
    private const int LdapOptTlsNever = 0;
    private static readonly object TlsOptionsLock = new();

    private readonly LdapConnectionOptions _options;
    private Protocols.LdapConnection _connection;

    public LdapConnection(LdapConnectionOptions options)
    {
        _options = options ?? new LdapConnectionOptions();
    }

    /// <summary>
    /// Milliseconds to wait for the connection and for each answer; 0 waits as long as it takes.
    /// </summary>
    public int ConnectionTimeout { get; set; }

    public bool SecureSocketLayer { get; set; }

    public void Connect(string host, int port)
    {
        try
        {
            using var client = new TcpClient();
            if (!client.ConnectAsync(host, port).Wait(ConnectionTimeout > 0 ? ConnectionTimeout : Timeout.Infinite))
            {
                throw new TimeoutException($"No connection to {host}:{port} within {ConnectionTimeout} ms");
            }

            if (SecureSocketLayer)
            {
                client.ReceiveTimeout = client.SendTimeout = ConnectionTimeout;
                using var ssl = new SslStream(client.GetStream(), false, _options.RemoteCertificateValidationCallback);
                ssl.AuthenticateAsClient(host);
            }
        }
        catch (Exception e)
        {
            throw new LdapException($"Couldn't connect to {host}:{port}: {e.GetBaseException().Message}", LdapException.ConnectError, e);
        }

        _connection?.Dispose();
        _connection = CreateConnection(host, port);
    }

    public void Bind(string dn, string passwd)
    {
        try
        {
            Connection.Bind(new NetworkCredential(dn, passwd));
        }
        catch (Protocols.LdapException e)
        {
            throw new LdapException(e.ServerErrorMessage ?? e.Message, e.ErrorCode, e);
        }
    }

    public ILdapSearchResults Search(string @base, int scope, string filter, string[] attrs, bool typesOnly, LdapSearchConstraints cons)
    {
        cons ??= new LdapSearchConstraints();
        Connection.SessionOptions.ReferralChasing = cons.ReferralFollowing
            ? Protocols.ReferralChasingOptions.All
            : Protocols.ReferralChasingOptions.None;
        var request = new Protocols.SearchRequest(@base, filter, (Protocols.SearchScope)scope, attrs)
        {
            TypesOnly = typesOnly,
            SizeLimit = cons.MaxResults
        };

        try
        {
            return new LdapSearchResults((Protocols.SearchResponse)Connection.SendRequest(request));
        }
        catch (Protocols.DirectoryOperationException e)
            when (e.Response is Protocols.SearchResponse { ResultCode: Protocols.ResultCode.SizeLimitExceeded } partial)
        {
            // The entries up to the size limit
            return new LdapSearchResults(partial);
        }
        catch (Protocols.DirectoryOperationException e)
        {
            throw new LdapException(e.Response?.ErrorMessage ?? e.Message, (int)(e.Response?.ResultCode ?? Protocols.ResultCode.Other), e);
        }
        catch (Protocols.LdapException e)
        {
            throw new LdapException(e.ServerErrorMessage ?? e.Message, e.ErrorCode, e);
        }
    }

    public void Dispose()
    {
        _connection?.Dispose();
        _connection = null;
    }

    private Protocols.LdapConnection Connection =>
        _connection ?? throw new LdapException("Not connected", LdapException.ConnectError);

    private Protocols.LdapConnection CreateConnection(string host, int port)
    {
        var identifier = new Protocols.LdapDirectoryIdentifier(host, port, true, false);
        Protocols.LdapConnection connection;
        if (SecureSocketLayer && _options.RemoteCertificateValidationCallback != null)
        {
            // Connect has had the certificate accepted by the callback: libldap, which makes its own
            // TLS connection, is told not to check it again. Its handle takes the option from the
            // global ones when it is made, and builds its own TLS context from it.
            lock (TlsOptionsLock)
            {
                var before = SetGlobalLdapOption(LdapOptTlsRequireCert, LdapOptTlsNever);
                try
                {
                    connection = new Protocols.LdapConnection(identifier);
                }
                finally
                {
                    SetGlobalLdapOption(LdapOptTlsRequireCert, before);
                }
            }

            connection.SessionOptions.SecureSocketLayer = true;
            connection.SessionOptions.StartNewTlsSessionContext();
        }
        else
        {
            connection = new Protocols.LdapConnection(identifier);
            connection.SessionOptions.SecureSocketLayer = SecureSocketLayer;
        }

        connection.AuthType = Protocols.AuthType.Basic;
        connection.SessionOptions.ProtocolVersion = 3;
        if (ConnectionTimeout > 0)
        {
            connection.Timeout = TimeSpan.FromMilliseconds(ConnectionTimeout);
        }

        return connection;
    }

    // Sets a global integer option of libldap (the library that System.DirectoryServices.Protocols
    // loads on Linux) and gives back the value it had.
    private static unsafe int SetGlobalLdapOption(int option, int value)
    {
        var library = NativeLibrary.TryLoad("libldap.so.2", out var handle) ||
                      NativeLibrary.TryLoad("libldap-2.5.so.0", out handle)
            ? handle
            : throw new DllNotFoundException("libldap (OpenLDAP) is not installed");
        var get = (delegate* unmanaged<IntPtr, int, int*, int>)NativeLibrary.GetExport(library, "ldap_get_option");
        var set = (delegate* unmanaged<IntPtr, int, int*, int>)NativeLibrary.GetExport(library, "ldap_set_option");
        int before;
        if (get(IntPtr.Zero, option, &before) != 0 || set(IntPtr.Zero, option, &value) != 0)
        {
            throw new LdapException($"libldap refused option 0x{option:x}", (int)Protocols.ResultCode.Other);
        }

        return before;
    }
}
