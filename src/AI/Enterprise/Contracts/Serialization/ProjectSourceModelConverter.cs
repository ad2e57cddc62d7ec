/*
 * A Json.NET converter reads and writes project source models as the concrete class named by their
 * source type. None maps to the base ProjectSourceModel, and File, Folder and VersionControl map
 * to their own classes. On read, the type comes from the "sourceType" property, which defaults to
 * None. On write, it comes from the value's SourceType property. Nested work goes through one
 * static serializer with its own contract resolver.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Contracts.Model.ProjectWizard;
using Messages.DataContracts.VFS.Enums;
using Messages.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AI.Enterprise.Contracts.Serialization
{
    public sealed class ProjectSourceModelConverter : JsonConverter
    {
        private static readonly JsonSerializer _serializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings { ContractResolver = BaseSpecifiedConcreteClassConverter<ProjectSettingsModel>.GetResolver() });

        /// <summary>
        /// Maps each SourceType to the class that is read or written; a SourceType missing from
        /// this table makes reading and writing throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<SourceType, Type> _type2ModelType = new Dictionary<SourceType, Type>
        {
            { SourceType.None, typeof(ProjectSourceModel) },
            { SourceType.File, typeof(ProjectFileSourceModel) },
            { SourceType.Folder, typeof(ProjectFolderSourceModel) },
            { SourceType.VersionControl, typeof(ProjectVersionControlSourceModel) }
        };

        public override bool CanConvert(Type objectType) => objectType.IsAbstract && typeof(ProjectSettingsModel).IsAssignableFrom(objectType);

        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jo = JObject.Load(reader);

            // The lookup is ordinal, so the key must be exactly "sourceType". An object without it
            // is read as the base ProjectSourceModel.
            var sourceType = jo.TryGetValue("sourceType", StringComparison.Ordinal, out var token)
                    ? token.ToObject<SourceType>()
                    : SourceType.None;

            return _serializer.Deserialize(jo.CreateReader(), _type2ModelType[sourceType]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var model = (ProjectSourceModel)value;
            // The contract comes from the value's SourceType, so a File source is written with
            // ProjectFileSourceModel's contract.
            _serializer.Serialize(writer, value, _type2ModelType[model.SourceType]);
        }
    }
}
