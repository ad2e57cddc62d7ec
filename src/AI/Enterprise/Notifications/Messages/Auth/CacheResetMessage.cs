/*
 * Broadcast notification naming the cache keys to reset; a new message gets a fresh Guid, while
 * serializers rebuild a received one through the id-taking constructor.
 */
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

using Newtonsoft.Json;

namespace AI.Enterprise.Notifications.Messages.Auth
{
    [MessagePackObject]
    public sealed class CacheResetMessage : BroadcastMessage
    {
        public CacheResetMessage(string[] cacheKeys) : this(Guid.NewGuid(), cacheKeys)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public CacheResetMessage(Guid id, string[] cacheKeys) : base(id)
        {
            // The array reference is kept as passed, without a copy or a null check.
            CacheKeys = cacheKeys;
        }

        [Key(1)]
        public string[] CacheKeys { get; }
    }
}
