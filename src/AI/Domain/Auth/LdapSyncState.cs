namespace AI.Domain.Auth;

/// <summary>
/// Whether the users of an LDAP provider are being synchronized.
/// </summary>
public class LdapSyncState
{
    public string ProviderId { get; set; }
    public bool IsInProgress { get; set; }
}
