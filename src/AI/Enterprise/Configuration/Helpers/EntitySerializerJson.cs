using Newtonsoft.Json;

namespace AI.Enterprise.Configuration.Helpers;

/// <summary>
/// The JSON form in which the settings tables keep their entities.
/// </summary>
public static class EntitySerializerJson
{
    public static string Serialize<T>(T value) => JsonConvert.SerializeObject(value);

    public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json);
}
