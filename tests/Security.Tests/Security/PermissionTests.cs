/*
 * Checks the permission lookups: which permissions each access token scope gives, the admin and
 * agent sets, and how Role and ProjectPermissions entities convert between stored flags and their
 * models' arrays. Each round trip is compared in both directions, so a flag lost in either
 * direction shows up.
 */
using AI.Domain.AccessToken.Enums;
using AI.Domain.Permission;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Helpers;
using ProjectPermissions = AI.Enterprise.Security.Entities.ProjectPermissions;
using Role = AI.Enterprise.Security.Entities.Role;
using Xunit;

namespace Security.Tests.Security;

public class PermissionTests
{
    [Fact]
    public void TokenScopesGiveTheirPermissions()
    {
        // The light-client set, listed in the order GetPermissions returns it.
        PermissionType[] client = { PermissionType.ViewProject, PermissionType.UpdateProject, PermissionType.ManageScan, PermissionType.CreateProject };

        Assert.Equal(client, AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.LightClientAndPlugins));
        // ScanAgent adds the scheduler permission after the four client permissions.
        Assert.Equal(client.Append(PermissionType.WorkWithScanScheduler),
            AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.ScanAgent));
        // The scopes combine as flags, and their permissions merge without duplicates: sets of 4
        // and 5 give 5, not 9.
        Assert.Equal(5, AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.LightClientAndPlugins | AccessTokenScopeType.ScanAgent).Length);
        // No scope bits give no permissions.
        Assert.Empty(AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.None));
    }

    [Fact]
    public void AdminsGetAllButTheAgentsPermissions()
    {
        var admin = PermissionTypeHelper.GetAllValuesForAdmin();
        var agent = PermissionTypeHelper.GetAllValuesForAgent();

        Assert.DoesNotContain(PermissionType.WorkWithScanScheduler, admin);
        Assert.Equal(agent.Except(new[] { PermissionType.WorkWithScanScheduler }), admin);
        // The agent set is every enum value in declaration order, and the admin set is that same
        // list without WorkWithScanScheduler.
        Assert.Equal(Enum.GetValues<PermissionType>(), agent);
    }

    [Fact]
    public void StoredFlagsBecomeArraysAndBack()
    {
        var role = new Role { Id = 4, Name = "Reviewer", IsGlobal = true, Permissions = PermissionType.ManageScan | PermissionType.ViewProject };

        var model = role.ToModel();
        // The array lists ViewProject first, although the flags were written the other way round.
        Assert.Equal(new[] { PermissionType.ViewProject, PermissionType.ManageScan }, model.Permissions);
        Assert.Equal(role.Permissions, model.ToEntity().Permissions);
        // A role with no flags gives an empty array rather than null.
        Assert.Empty(new Role().ToModel().Permissions);

        var project = new ProjectPermissions { Id = 1, ProjectId = Guid.NewGuid(), RoleId = 4, Permissions = PermissionType.ViewProject | PermissionType.ManageProjectTags };
        var back = project.ToModel().ToEntity();
        Assert.Equal(new[] { PermissionType.ViewProject, PermissionType.ManageProjectTags }, project.ToModel().Permissions);
        Assert.Equal(project, back);
        // Rows that differ only by id are one entry in a set.
        Assert.Single(new HashSet<ProjectPermissions> { project, new() { Id = 2, ProjectId = project.ProjectId, RoleId = 4, Permissions = project.Permissions } });
        // A null model converts to null rather than throwing.
        Assert.Null(((ProjectPermissionsModel)null).ToEntity());
    }
}
