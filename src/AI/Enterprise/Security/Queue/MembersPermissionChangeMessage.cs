/*
 * Broadcast messages reporting that several users' permissions in one project changed: the message
 * carries the project, one PermissionType and an array of per-user actions, each a
 * SidPermissionAction pairing a Sid with its action.
 */
using System;
using AI.Enterprise.Security.Entities;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject]
    public sealed class MembersPermissionChangeMessage : BroadcastMessage
    {
        [Key (1)] public Guid            ProjectId     { get; }
        [Key (2)] public SidPermissionAction[] SidActions    { get; }
        [Key (3)] public PermissionType  PermissionType{ get; }

        /// <summary>
        /// Gives each new message a fresh Guid id.
        /// </summary>
        public MembersPermissionChangeMessage (Guid projectId, SidPermissionAction[] sidActions, PermissionType permissionType)
            : this (Guid.NewGuid (), projectId, sidActions, permissionType) { }

        /// <summary>
        /// Deserializers call this constructor so the sender's id comes through; sidActions is
        /// stored as passed, null included.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public MembersPermissionChangeMessage (Guid id, Guid projectId, SidPermissionAction[] sidActions,
                                               PermissionType permissionType) : base (id)
        {
            ProjectId      = projectId;
            SidActions     = sidActions;
            PermissionType = permissionType;
        }
    }

    /// <summary>
    /// Travels nested inside the message, so it carries its own MessagePack contract; it has no
    /// base class and numbers its keys from 0.
    /// </summary>
    [MessagePackObject]
    public sealed class SidPermissionAction
    {
        [Key (0)] public string Sid            { get; }
        [Key (1)] public PermissionAction Action { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public SidPermissionAction (string sid, PermissionAction action) { Sid = sid; Action = action; }
    }
}
