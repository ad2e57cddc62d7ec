/*
 * Mutable holder pairing a member id and role id with a project's Guid and name, all filled in by
 * a single constructor.
 */
using System;

using AI.Domain.Permission;

namespace AI.Domain.User
{
    public class ProjectMemberInfo
    {
        public ProjectMemberInfo(long id, long roleId, Guid projectId, string projectName)
        {
            this.Id = id;
            this.RoleId = roleId;
            this.ProjectId = projectId;
            this.ProjectName = projectName;
        }

        public long Id { get; set; }

        public long RoleId { get; set; }

        public Guid ProjectId { get; set; }

        /// <summary>
        /// Stored exactly as passed; the constructor does not check it for null or empty.
        /// </summary>
        public string ProjectName { get; set; }
    }
}
