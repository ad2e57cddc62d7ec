// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
namespace Novell.Directory.Ldap;

/// <summary>
/// A failed LDAP operation; ResultCode is the LDAP result code (RFC 4511: 8 strongerAuthRequired,
/// 49 invalidCredentials, ...) or, for a connection that could not be made, 91 (connect error).
/// </summary>
public class LdapException : Exception
{
    public const int ConnectError = 91;

    public LdapException(string message, int resultCode, Exception innerException = null)
        : base(message, innerException)
    {
        ResultCode = resultCode;
    }

    public int ResultCode { get; }
}
