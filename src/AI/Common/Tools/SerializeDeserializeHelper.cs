/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, encoding and decoding
 * through UTF-8 memory streams; given empty input, the readers return a default value instead of
 * parsing.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace AI.Common.Tools
{
    public class SerializeDeserializeHelper
    {
        /// <summary>
        /// The serializer is built for the runtime type of instance, not for T, so a null instance
        /// throws NullReferenceException before any JSON is written.
        /// </summary>
        public static string SerializeToJsonString<T>(T instance)
        {
            DataContractJsonSerializerSettings jsonSettings = new DataContractJsonSerializerSettings();
            // AsNeeded writes type hints only where the declared and actual types differ.
            jsonSettings.EmitTypeInformation = EmitTypeInformation.AsNeeded;
            var Serializer = new DataContractJsonSerializer(instance.GetType(), jsonSettings);

            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.WriteObject(ms, instance);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T DeserializeJsonResult<T>(String jsonResult)
        {
            // Null or empty text returns default(T); any other text, including whitespace, goes to
            // the serializer, which throws on invalid JSON.
            if (!String.IsNullOrEmpty(jsonResult))
            {
                DataContractJsonSerializerSettings jsonSettings = new DataContractJsonSerializerSettings();
                jsonSettings.EmitTypeInformation = EmitTypeInformation.AsNeeded;
                using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonResult)))
                {
                    var Deserializer = new DataContractJsonSerializer(typeof(T), jsonSettings);
                    T instance = (T)Deserializer.ReadObject(ms);
                    return instance;
                }
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Non-generic form for a target type known only at run time; null or empty text returns
        /// null.
        /// </summary>
        public static Object DeserializeJsonResult(String jsonResult, Type type)
        {
            if (!String.IsNullOrEmpty(jsonResult))
            {
                DataContractJsonSerializerSettings jsonSettings = new DataContractJsonSerializerSettings();
                jsonSettings.EmitTypeInformation = EmitTypeInformation.AsNeeded;
           
               using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonResult)))
                {
                    var Deserializer = new DataContractJsonSerializer(type, jsonSettings);
                    Object instance = Deserializer.ReadObject(ms);
                    return instance;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
