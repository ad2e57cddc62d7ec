/*
 * Tells, for one provider id, whether a sync is running now.
 */
namespace AI.Enterprise.Models.Auth;

public class LdapSyncStateModel
{
    public string ProviderId { get; set; }
    public bool IsInProgress { get; set; }
}
