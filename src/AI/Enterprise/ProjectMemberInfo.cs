/*
 * Holds one user's membership in one project (member id, role id, project id and project name) as
 * a projection that Newtonsoft.Json builds through the marked constructor.
 */
using System;
using Newtonsoft.Json;

namespace AI.Enterprise
{
    namespace Security
    {
        namespace Projections
        {
            public class ProjectMemberInfo
            {
                [JsonConstructor]
                public ProjectMemberInfo (long id, long roleId, Guid projectId, string projectName)
                {
                    Id      = id;
                    RoleId  = roleId;
                    ProjectId = projectId;
                    ProjectName = projectName;
                }

                /// <summary>
                /// Id is the only settable property; the other three are fixed once the constructor
                /// has run.
                /// </summary>
                public long Id        { get; set; }
                public long RoleId    { get; }
                public Guid ProjectId { get; }
                public string ProjectName { get; }
            }
        }
    }
}
