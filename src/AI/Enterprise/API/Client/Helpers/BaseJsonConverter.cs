/*
 * Json.NET converter that claims only the exact IssueBase type and hands both reading and writing
 * back to the serializer, with IssueBase as the declared type.
 */
using System;
using Messages.DataContracts.Issue;
using Newtonsoft.Json;

namespace AI.Enterprise.API.Client.Helpers;

public sealed class BaseJsonConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        // The comparison is exact, so subclasses of IssueBase are not claimed by this converter.
        if (objectType == typeof(IssueBase))
        {
            return true;
        }

        return false;
    }

    public override object ReadJson(JsonReader reader,
        Type objectType,
        object existingValue,
        JsonSerializer serializer)
    {
        return serializer.Deserialize<IssueBase>(reader);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value, typeof(IssueBase));
    }
}
