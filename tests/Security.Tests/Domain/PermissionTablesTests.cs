/*
 * Checks the static tables that map roles to permissions, plus the extensions that sort
 * permissions into global, project and agent-only sets. Lookups run in both directions: from a
 * permission to its roles and from a role to its permissions.
 */
using System;
using AI.Domain.Permission;
using Xunit;

namespace Security.Tests.Domain;

public class PermissionTablesTests
{
    [Fact]
    public void RolesHoldTheirPermissions()
    {
        // Only the global admin role holds ManageLicense.
        Assert.True(SystemRolesContainer.TryGetRoleByPermission(PermissionType.ManageLicense, out var roles));
        Assert.Equal(new[] { SystemRolesContainer.GlobalAdminRoleName }, roles);
        // A known permission that no system role holds still returns true, with an empty list.
        // PermissionType.None returns false.
        Assert.True(SystemRolesContainer.TryGetRoleByPermission(PermissionType.WorkWithScanScheduler, out roles));
        Assert.Empty(roles);
        Assert.False(SystemRolesContainer.TryGetRoleByPermission(PermissionType.None, out _));

        // Role names match ignoring case.
        Assert.True(SystemRolesContainer.TryGetRolePermissions("auditor", out var permissions));
        Assert.Contains(PermissionType.ViewProject, permissions);
        Assert.Contains(PermissionType.ChangeVulnStatus, permissions);
        Assert.DoesNotContain(PermissionType.ManageUsers, permissions);

        // An unknown role returns false and sets the out value to null.
        Assert.False(SystemRolesContainer.TryGetRolePermissions("Guest", out permissions));
        Assert.Null(permissions);
    }

    [Fact]
    public void GlobalProjectAndAgentOnlySetsAreApart()
    {
        // Every enum value is passed through the filters, so the empty intersection covers all
        // permissions.
        var all = (PermissionType[])Enum.GetValues(typeof(PermissionType));

        var global = all.FilterGlobalPermissions();
        var project = all.FilterProjectPermissions();
        Assert.Contains(PermissionType.ManageUsers, global);
        Assert.Contains(PermissionType.ViewProject, project);
        Assert.Empty(global.Intersect(project));
        // SetAutoApprove is agent-only and counts as neither global nor project.
        Assert.True(PermissionType.SetAutoApprove.IsAgentOnlyPermission());
        Assert.False(PermissionType.SetAutoApprove.IsGlobal() || PermissionType.SetAutoApprove.IsProject());

        // A managing permission maps to its view permission. A view permission maps to None, and a
        // project permission throws.
        Assert.Equal(PermissionType.ReadUsers, PermissionType.ManageUsers.GetGlobalViewPermission());
        Assert.Equal(PermissionType.None, PermissionType.ReadUsers.GetGlobalViewPermission());
        Assert.Throws<ArgumentException>(() => PermissionType.ViewProject.GetGlobalViewPermission());
    }
}
