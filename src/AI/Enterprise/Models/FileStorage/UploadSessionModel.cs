/*
 * Upload session id with limits on bytes and file count, serialized as camelCase JSON and as
 * MessagePack with integer keys 1 to 3.
 */
using System;
using MessagePack;
using Newtonsoft.Json;



namespace AI.Enterprise.Models.FileStorage
{
    [MessagePackObject(false)]
    public class UploadSessionModel
    {
        [JsonProperty("id")]
        [Key(1)]
        public Guid Id { get; set; }

        [JsonProperty("maxBytes")]
        [Key(2)]
        public int MaxBytes { get; set; }

        [JsonProperty("maxFiles")]
        [Key(3)]
        public int MaxFiles { get; set; }
    }
}
