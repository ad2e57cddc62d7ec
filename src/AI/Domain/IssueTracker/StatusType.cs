/*
 * Names an issue-tracker status by id and display name. It cannot change after construction and is
 * serialized to both JSON and MessagePack.
 */
using AI.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.IssueTracker
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject]
    public class StatusType
    {
        /// <summary>
        /// When only an id is given, it also serves as the display name.
        /// </summary>
        public StatusType(string id)
            : this(id, id)
        { }

        [JsonConstructor]
        [SerializationConstructor]
        public StatusType(string id, string name)
        {
            Id = id;
            Name = name;
        }

        [JsonProperty("id")]
        [Key(0)]
        public string Id { get; }

        [JsonProperty("name")]
        [Key(1)]
        public string Name { get; }
    }
}
