/*
 * Pairs a user with the identifiers of the global roles it holds.
 */
using AI.Enterprise.Contracts.Model;

#pragma warning disable CS1591

namespace AI.Enterprise.Security.Contracts
{
    public class UserWithRoles
    {
        public UserModel User { get; set; }
        public long[] GlobalRoleIds { get; set; }
    }
}
