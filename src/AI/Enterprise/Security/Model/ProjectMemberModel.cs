/*
 * Project membership as exchanged with clients, carrying a User instead of a bare Sid, plus role
 * and project; ToProjectMember turns it into the stored entity.
 */
using System;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Model
{
    public class ProjectMemberModel
	{
        [JsonConstructor]
        public ProjectMemberModel (long id, User? user, long roleId, Guid projectId)
		{
            Id = id;
            User = user;
            RoleId = roleId;
            ProjectId = projectId;
		}

		public long Id { get; }
        public User? User { get; }
        public long RoleId { get; }
        public Guid ProjectId { get; }


        /// <summary>
        /// Copies Id, RoleId and ProjectId as they are; a null User yields an entity whose Sid is
        /// null.
        /// </summary>
        public ProjectMember ToProjectMember()
        {
            return new ProjectMember
            {
                Id = Id,
                RoleId = RoleId,
                Sid = User?.Sid,
                ProjectId = ProjectId
            };
        }
    }
}
