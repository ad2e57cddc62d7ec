/*
 * Broadcast message telling listeners that a user's global permissions changed and which action
 * was taken; MessagePack writes Sid and Action under keys 1 and 2.
 */
using System;
using AI.Enterprise.Security.Entities;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject]
    public sealed class GlobalMemberPermissionChangeMessage : BroadcastMessage
    {
        [Key (1)] public string Sid            { get; }
        [Key (2)] public PermissionAction Action { get; }

        /// <summary>
        /// Gives each new message a fresh Guid id.
        /// </summary>
        public GlobalMemberPermissionChangeMessage (string sid, PermissionAction action) : this (Guid.NewGuid (), sid, action) { }

        /// <summary>
        /// Json.NET and MessagePack both read messages through this constructor, so the id that was
        /// sent is kept.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public GlobalMemberPermissionChangeMessage (Guid id, string sid, PermissionAction action) : base (id) { Sid = sid; Action = action; }
    }
}
