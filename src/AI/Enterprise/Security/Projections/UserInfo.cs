/*
 * Projection of one user keyed by Sid, with their global membership and project memberships; Name
 * and Email are set after construction, and instances sort by Name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public sealed class UserInfo : IComparable<UserInfo>
    {
        [JsonConstructor]
        public UserInfo (string                                    sid, GlobalMemberInfo globalMemberInfo,
                         IReadOnlyCollection<ProjectMemberInfo> projectMemberInfos)
        {
            Sid = sid;
            GlobalMemberInfo = globalMemberInfo;
            // A missing project list becomes an empty array, so ProjectMemberInfos is never null.
            ProjectMemberInfos  = projectMemberInfos ?? Array.Empty<ProjectMemberInfo> ();
        }

        public string                                    Sid                { get; }
        public string                                    Name               { get; set; }
        public string                                    Email               { get; set; }
        public GlobalMemberInfo                          GlobalMemberInfo  { get; }
        public IReadOnlyCollection<ProjectMemberInfo> ProjectMemberInfos { get; }

        /// <summary>
        /// Ordinal comparison: uppercase letters sort before lowercase, so "Zed" precedes "amy",
        /// and a null Name sorts before any other name.
        /// </summary>
        public int CompareTo (UserInfo other) { return string.Compare (Name, other.Name, StringComparison.Ordinal); }
    }
}
