/*
 * Reads back the values AIStreamWriter writes, in the same order they were written. Fixed-size
 * numbers are in BitConverter byte order, strings and byte arrays sit behind a 4-byte length
 * prefix, and objects from WriteObj are tagged with a type name. It holds no state but the stream
 * position. Each call consumes the bytes its write counterpart produced, so calling them in a
 * different order misreads everything after that point.
 */
using System;
using System.IO;
using System.Text;

namespace AI.Common.Tools
{
    public class AIStreamReader
    {
        private readonly Stream _stream;

        public AIStreamReader(Stream stream)
        {
            _stream = stream;
        }

        public string ReadString()
        {
            // The prefix counts bytes, not characters: UTF-16 uses two per character, so "ab" has
            // length 4.
            var length = ReadInt();
            var data = new byte[length];
            _stream.Read(data, 0, length);

            return Encoding.Unicode.GetString(data, 0, length);
        }

        public int ReadInt()
        {
            var data = new byte[4];
            _stream.Read(data, 0, 4);

            return BitConverter.ToInt32(data, 0);
        }

        public float ReadFloat()
        {
            var data = new byte[4];
            _stream.Read(data, 0, 4);

            return BitConverter.ToSingle(data, 0);
        }

        public double ReadDouble()
        {
            var data = new byte[8];
            _stream.Read(data, 0, 8);

            return BitConverter.ToDouble(data, 0);
        }

        public bool ReadBool()
        {
            var data = new byte[1];
            _stream.Read(data, 0, 1);

            // Any nonzero byte reads as true.
            return BitConverter.ToBoolean(data, 0);
        }

        public byte ReadByte()
        {
            return (byte)_stream.ReadByte();
        }

        public byte[] ReadBytes()
        {
            var nLen = ReadInt();
            var data = new byte[nLen];
            _stream.Read(data, 0, nLen);

            return data;
        }

        /// <summary>
        /// Takes no length prefix, matching AIStreamWriter.WriteBytes(value, offset, length), which
        /// writes none.
        /// </summary>
        public byte[] ReadBytes(int len)
        {
            var data = new byte[len];
            _stream.Read(data, 0, len);

            return data;
        }

        public void ReadBytes(ref byte[] data)
        {
            var nLen = ReadInt();
            // The caller's array is replaced only when its length differs, so a buffer of the
            // right size is reused and filled in place.
            if (nLen != data.Length)
            {
                Array.Resize(ref data, nLen);
            }

            _stream.Read(data, 0, nLen);
        }

        public object ReadObj()
        {
            var className = ReadString();
            // The written name is not assembly-qualified, so the loaded assemblies are searched too.
            var type = Type.GetType(className) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            // These type checks mirror WriteObj. Any other type is read as a JSON string and
            // deserialized to the resolved type.
            if (type == typeof(string))
            {
                return ReadString();
            }

            if (type == typeof(int))
            {
                return ReadInt();
            }

            if (type == typeof(float))
            {
                return ReadFloat();
            }

            if (type == typeof(double))
            {
                return ReadDouble();
            }

            if (type == typeof(bool))
            {
                return ReadBool();
            }

            if (type == typeof(byte))
            {
                return ReadByte();
            }

            if (type == typeof(byte[]))
            {
                return ReadBytes();
            }

            var json = ReadString();
            return SerializeDeserializeHelper.DeserializeJsonResult(json, type);
        }
    }
}
