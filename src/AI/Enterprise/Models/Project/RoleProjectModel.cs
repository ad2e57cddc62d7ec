/*
 * Identifies a project by id and name inside MemberRoleModel.Projects.
 */
using System;

namespace AI.Enterprise.Models.Project;

public sealed class RoleProjectModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}
