/*
 * Packs one or more model files into a single encrypted file and returns a hash of the written
 * bytes. With one input path, the file's raw bytes are AES-encrypted directly; with any other
 * count, every file's bytes are collected into a List<byte[]>, binary-serialized, and then
 * encrypted, so the two cases produce different file layouts. DeserializeModelDatas reverses only
 * the serialization step and takes bytes that have already been decrypted. Its nested binder
 * limits the types that deserialization accepts to that list and its byte arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using AI.Common.Crypto;

namespace AI.Common.ModelFile
{
    public class ModelFileHelper
    {
        /// <summary>
        /// An empty array takes the multi-file path and writes an encrypted empty list.
        /// </summary>
        public static string CreateEncryptedModelFile(string[] origModelPaths, string dstModelPath)
        {
            // if original model file count is 1, create model file directly
            if (origModelPaths.Length == 1)
            {
                byte[] modelData = File.ReadAllBytes(origModelPaths[0]);
                byte[] encryptedModelData = AES.AESEncrypt(modelData);
                File.WriteAllBytes(dstModelPath, encryptedModelData);
                // The hash covers the encrypted bytes, which are the exact file contents written.
                return HashCode.ComputeHashCode(encryptedModelData);
            }
            List<byte[]> modelDatas = new List<byte[]>();

            // read every file
            foreach (string path in origModelPaths)
            {
                byte[] modelData = File.ReadAllBytes(path);
                modelDatas.Add(modelData);
            }

            // serialize all model datas
            byte[] serializedModelDatas = AES.AESEncrypt(SerializeModelDatas(modelDatas));

            // write serialize data to final model file
            File.WriteAllBytes(dstModelPath, serializedModelDatas);

            // return the hash code of model file
            return HashCode.ComputeHashCode(serializedModelDatas);
        }

        public static byte[] SerializeModelDatas(List<byte[]> modelDatas)
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();

                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, modelDatas);
                // The formatter leaves the position at the end, so without this rewind the
                // following Read would copy no bytes.
                stream.Position = 0;

                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);

                stream.Flush();
                stream.Close();
                stream.Dispose();

                return buffer;
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception whose message includes the original
                // exception's text.
                throw new Exception("Failed at serializing model datas :" + e);
            }
        }

        public static List<byte[]> DeserializeModelDatas(byte[] serializedDatas)
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Without this binder, the formatter would resolve whatever type names appear in
                // the stream.
                formatter.Binder = new ModelDatasBinder();
                MemoryStream stream = new MemoryStream(serializedDatas);

                // A root object of another bound type, such as a bare byte[], fails this cast and
                // is wrapped by the catch below.
                List<byte[]> modelDatas = (List<byte[]>)formatter.Deserialize(stream);

                stream.Flush();
                stream.Close();
                stream.Dispose();

                return modelDatas;
            }
            catch (Exception e)
            {
                throw new Exception("Failed at deserializing model datas :" + e);
            }
        }

        // only the types that make up a list of model datas may be read
        private sealed class ModelDatasBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The match checks only the prefix, so any assembly-qualified suffix on the byte[]
                // type argument is accepted.
                if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[System.Byte[],", StringComparison.Ordinal))
                {
                    return typeof(List<byte[]>);
                }
                if (typeName == "System.Byte[]")
                {
                    return typeof(byte[]);
                }
                // Every other type name ends deserialization here, and the catch in
                // DeserializeModelDatas wraps this error.
                throw new SerializationException("Unexpected type in model datas: " + typeName);
            }
        }
    }
}
