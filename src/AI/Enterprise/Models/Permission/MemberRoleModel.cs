/*
 * Pairs a role name with the projects listed for it and two flags, AutoSet and AllProjects.
 */
using System.Collections.Generic;
using AI.Enterprise.Models.Project;

namespace AI.Enterprise.Models.Permission;

public sealed class MemberRoleModel
{
    public string Name { get; set; }

    public IReadOnlyCollection<RoleProjectModel> Projects { get; set; }

    public bool AutoSet { get; set; }

    public bool AllProjects { get; set; }
}
