/*
 * Stored entity giving the user identified by Sid one role within the project identified by
 * ProjectId.
 */
using System;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class ProjectMember : Entity
    {
        public long Id { get; set; }
        public Guid ProjectId { get; set; }
        public string Sid { get; set; }
        public long RoleId { get; set; }
    }
}
