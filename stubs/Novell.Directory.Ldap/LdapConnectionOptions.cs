// Small working replacement for the Novell.Directory.Ldap package (not served), for
// src/AI/Enterprise/Security/Services/NovellLdapProvider; it hands on to System.DirectoryServices.Protocols.
using System.Net.Security;

namespace Novell.Directory.Ldap;

public class LdapConnectionOptions
{
    internal RemoteCertificateValidationCallback RemoteCertificateValidationCallback { get; private set; }

    /// <summary>
    /// Decides, over SSL, whether the server's certificate is accepted (instead of the default
    /// check of its chain and name).
    /// </summary>
    public LdapConnectionOptions ConfigureRemoteCertificateValidationCallback(
        RemoteCertificateValidationCallback remoteCertificateValidationCallback)
    {
        RemoteCertificateValidationCallback = remoteCertificateValidationCallback;
        return this;
    }
}
