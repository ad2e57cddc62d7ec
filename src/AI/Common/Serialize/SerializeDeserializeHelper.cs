/*
 * Converts objects to and from UTF-8 JSON text with DataContractJsonSerializer.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

using System.Text;

namespace AI.Common.Serialize
{
    public class SerializeDeserializeHelper
    {
        public static string SerializeToJsonString<T>(T instance)
        {
            // The serializer is built from the runtime type rather than T, so derived members are
            // written; a null instance throws here.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(instance.GetType());
            string result;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, instance);
                result = Encoding.UTF8.GetString(ms.ToArray());
            }
            return result;
        }

        public static T DeserializeJsonResult<T>(string jsonResult)
        {
            T result;
            // A null or empty string is not parsed, and default(T) is returned instead.
            if(!String.IsNullOrEmpty(jsonResult))
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonResult)))
                {
                    DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(T));
                result = (T)deserializer.ReadObject(ms);
                }
            
            }

            else
            {
                return default;
            }
            
            return result;
        }
    }
}
