/*
 * Builds the full list of permission values, once for agents and once for admins, where the admin
 * list leaves out every value held in the agent-only set.
 */
using AI.Enterprise.Security.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Domain.Permission;

namespace AI.Enterprise.Security.Helpers
{
    public static class PermissionTypeHelper
    {
        /// <summary>
        /// Adding a value here removes it from the admin list alone; agents still get every value.
        /// </summary>
        private static readonly HashSet<PermissionType> _onlyAgentPermissions = new HashSet<PermissionType>
        {
            PermissionType.WorkWithScanScheduler,
        };

        public static IReadOnlyCollection<PermissionType> GetAllValuesForAdmin()
               => Enum.GetValues(typeof(PermissionType))
                      .Cast<PermissionType>()
                      .Where(x => !_onlyAgentPermissions.Contains(x))
                      .ToArray();

        public static IReadOnlyCollection<PermissionType> GetAllValuesForAgent()
               => Enum.GetValues(typeof(PermissionType))
                      .Cast<PermissionType>()
                      .ToArray();
    }
}
