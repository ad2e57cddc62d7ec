/*
 * Static helpers that write objects to XML files or strings with XmlSerializer and read them back.
 * SaveToXml creates the target folder when it is missing and caches the serializers it builds with
 * a custom root name, keyed by type and name; the other methods build a new serializer on each
 * call. LoadXMLConfig wraps loading so that a missing, unreadable or empty file gives a new T from
 * its parameterless constructor.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;

namespace AI.Tools
{
    public class XMLOperate
    {
        /// <summary>
        /// Caching matters here because an XmlSerializer built with an XmlRootAttribute generates a
        /// new assembly on every construction, whereas the plain Type constructor is cached by the
        /// framework.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> rootSerializers =
            new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();
        public static void SaveToXml(string filePath, object sourceObj, Type type = null, string xmlRootName = null)
        {
            // With an empty path or a null object, nothing is written and no error is raised.
            if (!string.IsNullOrEmpty(filePath) && null != sourceObj)
            {
                type = type != null ? type : sourceObj.GetType();

                // A bare file name has an empty directory part, so no folder is created and the
                // file goes to the working directory.
                if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                {
                    string path = Path.GetDirectoryName(filePath);
                    if (!string.IsNullOrEmpty(path))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }
                }

                // 对象序列化
                using (StreamWriter sWriter = new StreamWriter(filePath))
                {
                    // The file is overwritten. Without a root name the type's default root element
                    // is used; a root name such as Cameras renames only that outer element.
                    XmlSerializer xmlSer = string.IsNullOrEmpty(xmlRootName) ?
                            new XmlSerializer(type) :
                            rootSerializers.GetOrAdd(Tuple.Create(type, xmlRootName),
                                k => new XmlSerializer(k.Item1, new XmlRootAttribute(k.Item2)));
                    xmlSer.Serialize(sWriter, sourceObj);
                }

            }
        }

        /// <summary>
        /// XML文件 反序列化 obj
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object LoadFromXml(string filePath, Type type)
        {
            object obj = null;
            // A missing file returns null, while a malformed file makes Deserialize throw.
            if (File.Exists(filePath))
            {
                // 反序列化过程
                using (StreamReader reader = new StreamReader(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    obj = serializer.Deserialize(reader);
                }
            }
            return obj;
        }

        /// <summary>
        /// 序列化对象转换为字符串
        /// </summary>
        /// <param name="obj">要序列化字符串的对象</param>
        /// <param name="type">当前对象的类型</param>
        /// <returns></returns>
        public static string Serializer(object obj, Type type = null)
        {

            // A null object gives an empty string.
            string xmlStr = "";
            if (null != obj)
            {
                type = type != null ? type : obj.GetType();
                using (MemoryStream Stream = new MemoryStream())
                {
                    XmlSerializer xml = new XmlSerializer(type);
                    xml.Serialize(Stream, obj);
                    // Serialize leaves the position at the end, so without this rewind ReadToEnd
                    // would return nothing.
                    Stream.Position = 0;
                    StreamReader sr = new StreamReader(Stream);
                    xmlStr = sr.ReadToEnd();
                    sr.Dispose();
                }
            }
            return xmlStr;
        }

        public static void LoadFromXml<T>(string filePath, out T Obj)
        {
            // When the file is missing and T is a value type, this cast of null throws;
            // LoadXMLConfig catches that.
            Obj = (T)LoadFromXml(filePath, typeof(T));
        }

        /// <summary>
        /// 从指定路径反序列化读取xml
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path">配置文件xml</param>
        /// <param name="obj">反序列化对象</param>
        public static void LoadXMLConfig<T>(string path, out T obj, string msg = null)
        {
            try
            {
                //反序列化读取
                LoadFromXml<T>(path, out obj);
            }
            catch (Exception ex)
            {
                var t = ex.Source;
                // Any load failure is swallowed and treated like a missing file.
                obj = default(T);
            }
            // This covers both a missing file and a caught failure.
            if (null == obj)
            {
                Type objType = (typeof(T));

                // This needs a public parameterless constructor on T; for CameraConfigEntity it
                // gives empty Cameras and CameraTypes lists.
                obj = (T)(objType.Assembly.CreateInstance(objType.FullName));
            }
        }
    }
}
