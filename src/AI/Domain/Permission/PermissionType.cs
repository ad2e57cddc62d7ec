/*
 * Each permission is one bit of a 64-bit value, so a set of permissions is the OR of its bits. For
 * example, ManageUsers | ReadUsers is 2^27 + 2^28 = 402653184. Test a set with HasFlag or a
 * bitwise AND.
 */
namespace AI.Domain.Permission
{
    /// <summary>
    /// A permission that a role grants; SystemRolesContainer lists which built-in role holds which.
    /// A stored role or project permission set is one combination of these flags.
    /// </summary>
    [Flags]
    public enum PermissionType : long
    {
        /// <summary>
        /// None is zero, the empty set. HasFlag(None) is true for every value, so test for None
        /// with == instead.
        /// </summary>
        None = 0,
        CreateProject = 1L << 0,
        ManageIssueTrackerIntegration = 1L << 1,
        ReadIssueTrackerIntegration = 1L << 2,
        ManageLicense = 1L << 3,
        ReadLicense = 1L << 4,
        ManageScanQueue = 1L << 5,
        ReadScanQueue = 1L << 6,
        WorkWithScanScheduler = 1L << 7,
        SetAutoApprove = 1L << 8,
        ManageScanAgents = 1L << 9,
        ReadScanAgents = 1L << 10,
        ManageCustomRules = 1L << 11,
        ReadCustomRules = 1L << 12,
        ManageAccessTokens = 1L << 13,
        ReadAccessTokens = 1L << 14,
        ReadSSLCert = 1L << 15,
        LoadLogs = 1L << 16,
        ReadLogSettings = 1L << 17,
        ManageLogSettings = 1L << 18,
        ManageSystemProxySettings = 1L << 19,
        ReadSystemProxySettings = 1L << 20,
        ManageMailProfileSettings = 1L << 21,
        ReadMailProfileSettings = 1L << 22,
        ManageReportSettings = 1L << 23,
        ReadReportSettings = 1L << 24,
        ManageSSOSettings = 1L << 25,
        ReadSSOSettings = 1L << 26,
        ManageUsers = 1L << 27,
        ReadUsers = 1L << 28,
        ManageRoles = 1L << 29,
        ReadRoles = 1L << 30,
        /// <summary>
        /// From bit 31 upward the long base is required: with int, 1 &lt;&lt; 31 is the sign bit
        /// and 1 &lt;&lt; 32 wraps back to 1.
        /// </summary>
        ViewProject = 1L << 31,
        UpdateProject = 1L << 32,
        DeleteProject = 1L << 33,
        ManageProjectMembership = 1L << 34,
        ChangeVulnStatus = 1L << 35,
        DeleteScanResult = 1L << 36,
        DeleteIssueTrackerTicket = 1L << 37,
        CreateIssueTrackerTicket = 1L << 38,
        ManageScan = 1L << 39,
        ChangeVulnStatusWithoutComment = 1L << 40,
        CreateDisposableProject = 1L << 41,
        ManageProjectsSync = 1L << 42,
        ViewProjectsSync = 1L << 43,
        /// <summary>
        /// Bit 44 is the highest one used; new permissions can take bits 45 to 62 without reaching
        /// the sign bit.
        /// </summary>
        ManageProjectTags = 1L << 44
    }
}
