/*
 * Packs one or more model files into a single encrypted file and unpacks the serialized list form.
 * With one path the raw bytes are encrypted directly; with several, the byte arrays are first
 * serialized as a List of byte arrays with BinaryFormatter. In both cases the returned string is
 * HashCode.ComputeHashCode of the encrypted bytes written to disk. DeserializeModelDatas reverses
 * only the list serialization, so a single-model file does not have that layout once decrypted.
 */
using AI.Common.Crypto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace AI.Common.Tools
{
    /// <summary>
    /// 模型文件助手
    /// </summary>
    public class ModelFileHelper
    {
        /// <summary>
        /// 创建编译编码后的模型文件
        /// </summary>
        public static string CreateEncryptedModelFile(string[] origModelPaths, string dstModelPath)
        {
            byte[] encodeData;

            // 模型个数为1时
            if (origModelPaths.Length == 1)
            {
                encodeData = AES.AESEncrypt(File.ReadAllBytes(origModelPaths[0]));
                File.WriteAllBytes(dstModelPath, encodeData);

                // 计算文件内容的哈希码
                return HashCode.ComputeHashCode(encodeData);
            }

            // 多模型打包
            List<byte[]> modelDatas = new List<byte[]>();
            foreach (var path in origModelPaths)
            {
                // 当前模型读入的数据
                var data = File.ReadAllBytes(path);
                modelDatas.Add(data);
            }

            encodeData = AES.AESEncrypt(SerializeModelDatas(modelDatas));
            File.WriteAllBytes(dstModelPath, encodeData);

            // 计算文件内容的哈希码
            return HashCode.ComputeHashCode(encodeData);
        }

        /// <summary>
        /// 序列化多模型文件数据
        /// </summary>
        /// <param name="modelDatas">模型列表</param>
        /// <returns>序列化后的byte[]</returns>
        public static byte[] SerializeModelDatas(List<byte[]> modelDatas)
        {
            try
            {
                // 将对象进行序列化操作
                BinaryFormatter formatter = new BinaryFormatter();
                // The stream is rewound before the serialized bytes are read back into the result
                // array.
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, modelDatas);
                // 将序列化之后的内容保存到返回值中
                stream.Position = 0;
                byte[] result = new byte[stream.Length];
                stream.Read(result, 0, result.Length);

                // 释放缓存
                stream.Flush();
                stream.Close();
                stream.Dispose();

                return result;
            }
            catch (Exception e)
            {
                // The original exception survives only as text in the new message, not as an inner
                // exception.
                throw new Exception("Failed at serializing model datas :" + e.ToString());
            }
        }

        /// <summary>
        /// 反序列化多模型文件数据
        /// </summary>
        /// <param name="serializedDatas">模型序列化后的byte[]</param>
        /// <returns>List序列化的多模型数据</returns>
        public static List<byte[]> DeserializeModelDatas(byte[] serializedDatas)
        {
            try
            {
                // 将字节数组反序列化成对象，只允许模型数据类型
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder limits which types the formatter may resolve while reading.
                formatter.Binder = new ModelDatasBinder();
                MemoryStream stream = new MemoryStream(serializedDatas);
                List<byte[]> modelDatas = (List<byte[]>)formatter.Deserialize(stream);

                stream.Flush();
                stream.Close();
                stream.Dispose();

                return modelDatas;
            }
            catch (Exception e)
            {
                throw new Exception("Failed at deserializing model datas :" + e.ToString());
            }
        }

        private sealed class ModelDatasBinder : SerializationBinder
        {
            /// <summary>
            /// Type.GetType returns null instead of throwing for an unknown name, and null matches
            /// none of the accepted types, so unknown and unlisted types alike raise
            /// SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == typeof(List<byte[]>) || type == typeof(byte[]) || type == typeof(byte[][]))
                {
                    return type;
                }

                throw new SerializationException("Unexpected type in model datas: " + typeName);
            }
        }
    }
}
