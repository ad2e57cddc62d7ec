/*
 * Carries a named attachment for JSON and MessagePack. The name is fixed at construction, and the
 * byte content is set afterwards and serialized under key 1.
 */
using AI.Common;
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.IssueTracker
{
    [JsonObject(MemberSerialization.OptOut)] 
    [MessagePackObject]
    public class AttachmentInfo
    {
        [JsonConstructor]
        [SerializationConstructor]
        public AttachmentInfo(
            string name)
        {
            Name = name;
        }

        [JsonProperty("name")]
        [Key(0)]
        public string Name { get; }

        [JsonProperty("data")]
        [Key(1)]
        public byte[] Data { get; set; }
    }
}
