/*
 * Broadcast message reporting that one action changed one user's PermissionType across several
 * projects, the counterpart of MembersPermissionChangeMessage, which covers many users in one
 * project; keys 1 to 4 fix the MessagePack positions of Sid, ProjectIds, Action and
 * PermissionType.
 */
using System;
using AI.Enterprise.Security.Entities;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject]
    public sealed class ProjectsPermissionChangeMessage : BroadcastMessage
    {
        /// <summary>
        /// The user SID.
        /// </summary>
        [Key (1)] public string Sid             { get; }
        /// <summary>
        /// Every listed project gets the same Action and PermissionType; an empty array names no
        /// project.
        /// </summary>
        [Key (2)] public Guid[] ProjectIds      { get; }
        [Key (3)] public PermissionAction Action { get; }
        [Key (4)] public PermissionType PermissionType { get; }

        /// <summary>
        /// Gives each new message a fresh Guid id.
        /// </summary>
        public ProjectsPermissionChangeMessage (string sid, Guid[] projectIds, PermissionAction action,
                                                PermissionType permissionType)
            : this (Guid.NewGuid (), sid, projectIds, action, permissionType) { }

        /// <summary>
        /// Deserialization path for Json.NET and MessagePack that keeps the id that was sent.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectsPermissionChangeMessage (Guid id, string sid, Guid[] projectIds, PermissionAction action,
                                                PermissionType permissionType) : base (id)
        {
            Sid            = sid;
            ProjectIds     = projectIds;
            Action         = action;
            PermissionType = permissionType;
        }
    }
}
