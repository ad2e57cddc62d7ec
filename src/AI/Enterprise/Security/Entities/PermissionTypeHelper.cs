/*
 * Lists PermissionType values: the full set for agents, and for admins the same set minus the
 * agent-only entries, which here hold WorkWithScanScheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Security.Entities
{
    public static class PermissionTypeHelper
    {
        private static readonly HashSet<PermissionType> _onlyAgentPermissions = new HashSet<PermissionType>
        {
            PermissionType.WorkWithScanScheduler
        };

        public static IReadOnlyCollection<PermissionType> GetAllValuesForAdmin()
        {
            // Each call reads Enum.GetValues afresh and filters out the agent-only set, so enum
            // values added later appear for admins automatically.
            return ((PermissionType[]) Enum.GetValues(typeof(PermissionType))).Where(x => !_onlyAgentPermissions.Contains(x)).ToArray();
        }

        public static IReadOnlyCollection<PermissionType> GetAllValuesForAgent()
        {
            // Agents get every value, agent-only ones included.
            return (PermissionType[])Enum.GetValues(typeof(PermissionType));
        }
    }
}
