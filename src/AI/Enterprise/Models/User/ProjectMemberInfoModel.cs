/*
 * Plain record of an id and role id, with the project's id and name.
 */
using System;

namespace AI.Enterprise.Models.User
{
    public class ProjectMemberInfoModel
    {
        public long Id { get; set; }
        public long RoleId { get; set; }
        public Guid ProjectId { get; set; }
        public string ProjectName { get; set; }
    }
}
