/*
 * Broadcast message carrying a token and the UserId it belongs to; a fresh Guid id is assigned on
 * creation, and deserialization through the marked constructor keeps the sent id.
 */
using System;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class TokenRefreshMessage : BroadcastMessage
    {
        [Key (1)] public string UserId { get; }
        [Key (2)] public string Token { get; }

        public TokenRefreshMessage (string userId, string token) : this (Guid.NewGuid (), userId, token) { }

        [JsonConstructor]
        [SerializationConstructor]
        public TokenRefreshMessage (Guid id, string userId, string token) : base (id) { UserId = userId; Token = token; }
    }
}
