/*
 * MessagePack record of an agent's name, version, operating system and deletion flag, stored under
 * string keys. IsDeleted is left out of Json.NET output.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Domain.ScanScheduler;

[MessagePackObject]
public sealed class ScanAgentInfo
{
    [Key("name")]
    public string Name { get; set; }
    
    [Key("version")]
    public string Version { get; set; }
    
    [Key("operatingSystem")]
    public string OperatingSystem { get; set; }
    
    [Key("isDeleted")]
    [JsonIgnore]
    public bool IsDeleted { get; set; }
}
