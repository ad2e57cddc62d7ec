/*
 * Broadcast message naming cache keys to reset; the short constructor assigns a fresh Guid id,
 * while the marked one keeps the sent id when Json.NET or MessagePack read the message.
 */
using System;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class CacheResetMessage : BroadcastMessage
    {
        [Key (1)] public string[] CacheKeys { get; }

        public CacheResetMessage (string[] cacheKeys) : this (Guid.NewGuid (), cacheKeys) { }

        [JsonConstructor]
        [SerializationConstructor]
        public CacheResetMessage (Guid id, string[] cacheKeys) : base (id) { CacheKeys = cacheKeys; }
    }
}
