/*
 * Converts scan error JSON whose error payload is polymorphic. Reading loads the whole object,
 * appends "Model" to the errorType value, and finds that class in ScanErrorModel.SealedHeirs. It
 * then reads the envelope without its error property, reads that property into the found class,
 * and attaches it. Writing hands the value to a private serializer as it stands.
 */
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using System;
using AI.Enterprise.Models.Scan.Error;
using Messages.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AI.Enterprise.Contracts.Serialization.JsonConverters
{
    public sealed class ScanErrorModelConverter : JsonConverter
    {
        private const string ModelFilePostfix = "Model";

        /// <summary>
        /// Both reading and writing use this separate serializer, built with the resolver from
        /// BaseSpecifiedConcreteClassConverter, instead of the serializer passed in.
        /// </summary>
        private static readonly JsonSerializer _serializer = JsonSerializer.CreateDefault(new JsonSerializerSettings()
        {
            ContractResolver = BaseSpecifiedConcreteClassConverter<ScanErrorModel>.GetResolver()
        });

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value == null)
            {
                writer.WriteNull();
                return;
            }

            _serializer.Serialize(writer, value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if(reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jTokens = JObject.Load(reader);

            // Matched case-insensitively, so both "errorType" and "ErrorType" are found; an
            // envelope without it cannot be read.
            if(!jTokens.TryGetValue(nameof(ScanErrorModel.ErrorType), StringComparison.OrdinalIgnoreCase, out var errorType))
            {
                throw new JsonSerializationException("Can't find type property \"errorType\"");
            }

            // For example, errorType "SyntaxError" gives "SyntaxErrorModel"; the lookup below is
            // case-sensitive, so the value's casing must match the class name.
            string modelHeirName = errorType.ToObject<string>() + ModelFilePostfix;

            if(!ScanErrorModel.SealedHeirs.TryGetValue(modelHeirName, out Type realModelType))
            {
                throw new JsonSerializationException($"Can't find converter for \"{modelHeirName}\" scan error model.");
            }

            if(!jTokens.TryGetValue(nameof(ScanErrorModel.Error), StringComparison.OrdinalIgnoreCase, out var error))
            {
                throw new JsonSerializationException("Can't find type property \"error\"");
            }

            // Error is typed as the abstract ErrorBaseModel, which the serializer cannot
            // instantiate, so the property is removed before the envelope is read. Its path is
            // just its name because it sits at the top level.
            jTokens.Remove(error.Path);
            var result = _serializer.Deserialize<ScanErrorModel>(jTokens.CreateReader());

            // The saved error token is read into the concrete class found above and then assigned
            // over the envelope's empty Error.
            result.Error = (ErrorBaseModel) _serializer.Deserialize(error.CreateReader(), realModelType);

            return result;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsAbstract && typeof(ScanErrorModel).IsAssignableFrom(objectType);
        }

    }
}
