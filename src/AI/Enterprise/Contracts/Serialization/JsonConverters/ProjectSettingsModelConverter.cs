/*
 * A Json.NET converter rebuilds abstract project settings in two steps. First it reads the
 * settings object with _classSerializer. Then it reads the "additionalParams" property with
 * _propertySerializer into the class that matches ProgrammingLanguageGroup. Writing needs no such
 * choice and goes straight through _classSerializer. Each serializer has its own contract resolver
 * for its base type, and the caller's serializer is not used inside.
 */
using System;
using AI.Enterprise.Contracts.Model.ProjectWizard;
using Messages.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AI.Enterprise.Contracts.Serialization.JsonConverters
{
    public class ProjectSettingsModelConverter : JsonConverter
    {
        private static readonly JsonSerializer _classSerializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings
            {
                ContractResolver = BaseSpecifiedConcreteClassConverter<ProjectSettingsModel>.GetResolver()
            });

        private static readonly JsonSerializer _propertySerializer = JsonSerializer.CreateDefault(
            new JsonSerializerSettings
            {
                ContractResolver = BaseSpecifiedConcreteClassConverter<AdditionalParams>.GetResolver()
            });

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jo = JObject.Load(reader);

            // Whatever AdditionalParams this step produces is overwritten by the switch below.
            var model = (ProjectSettingsModel)_classSerializer.Deserialize(jo.CreateReader(), typeof(ProjectSettingsModel));

            // May be null when the property is missing; the .NET and Java branches then yield
            // null additional parameters.
            var additionalParamsJToken = jo["additionalParams"];
            // For example, JAVA with an additionalParams object gives JavaAdditionalParams, and
            // DotNETCore gives DotNetAdditionalParams. Any group not listed gives null, even when
            // additionalParams is present.
            model.AdditionalParams = model.ProgrammingLanguageGroup switch
            {
                Messages.DataContracts.Enums.ProgrammingLanguageGroup.DotNET
                or Messages.DataContracts.Enums.ProgrammingLanguageGroup.DotNETCore
                    => additionalParamsJToken == null ? null : (DotNetAdditionalParams)_propertySerializer.Deserialize(additionalParamsJToken.CreateReader(), typeof(DotNetAdditionalParams)),
                Messages.DataContracts.Enums.ProgrammingLanguageGroup.JAVA
                    => additionalParamsJToken == null ? null : (JavaAdditionalParams)_propertySerializer.Deserialize(additionalParamsJToken.CreateReader(), typeof(JavaAdditionalParams)),
                _ => null,
            };

            return model;
        }

        /// <summary>
        /// Only abstract types derived from ProjectSettingsModel are claimed; concrete classes use
        /// normal serialization.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType.IsAbstract && typeof(ProjectSettingsModel).IsAssignableFrom(objectType);

        public override bool CanWrite => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // Json.NET serializes the value as its runtime type, so each subclass's own properties
            // are written.
            _classSerializer.Serialize(writer, value);
        }
    }
}
