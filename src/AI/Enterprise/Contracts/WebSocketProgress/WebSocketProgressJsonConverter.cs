/*
 * Reads WebSocketProgressData from JSON, because its Content is typed as object and cannot be
 * bound by default. The whole object is loaded, ContentType is read first, and Content is then
 * converted to WebSocketProgress or ApiErrorModel. Unknown and other tags leave the content null.
 * Because CanWrite is false, Json.NET writes this type with its normal serialization instead of
 * this converter.
 */
using AI.Enterprise.Contracts.ApiException;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AI.Enterprise.Contracts.WebSocketProgress
{
	public sealed class WebSocketProgressJsonConverter : JsonConverter<WebSocketProgressData>
	{
		public override bool CanWrite => false;

		public override WebSocketProgressData ReadJson(JsonReader reader, System.Type objectType, WebSocketProgressData existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			var token = JObject.Load(reader);
			// Property names come from nameof, so the JSON must use the exact names ContentType
			// and Content.
			var contentType = token[nameof(WebSocketProgressData.ContentType)].ToObject<WebSocketProgressDataType>();
			object content = null;

			switch(contentType)
			{
				case WebSocketProgressDataType.Progress:
					content = token[nameof(WebSocketProgressData.Content)].ToObject<WebSocketProgress>();
					break;

				case WebSocketProgressDataType.Error:
					content = token[nameof(WebSocketProgressData.Content)].ToObject<ApiErrorModel>();
					break;
			}

			return new WebSocketProgressData(contentType, content);
		}

		public override void WriteJson(JsonWriter writer, WebSocketProgressData value, JsonSerializer serializer) =>
			serializer.Serialize(writer, value);

		public static WebSocketProgressJsonConverter Instance = new WebSocketProgressJsonConverter();
	}
}
