/*
 * Writes primitives, strings, byte arrays and tagged objects to a stream in the layout
 * AIStreamReader reads. There is no header or framing beyond each value's own length prefix.
 */
using System;
using System.IO;
using System.Text;

namespace AI.Common.Tools
{
    public class AIStreamWriter
    {
        private readonly Stream _stream;

        public AIStreamWriter(Stream stream)
        {
            _stream = stream;
        }

        public void WriteString(string value)
        {
            // Encoding.Unicode is UTF-16, so the length prefix is twice the character count.
            var data = Encoding.Unicode.GetBytes(value);
            WriteInt(data.Length);
            _stream.Write(data, 0, data.Length);
        }

        public void WriteInt(int value)
        {
            // Always writes 4 bytes in BitConverter's machine byte order, so both ends must share
            // that order.
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void WriteFloat(float value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void WriteDouble(double value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        public void WriteBool(bool value)
        {
            // BitConverter gives one byte for a bool: 1 for true, 0 for false.
            _stream.Write(BitConverter.GetBytes(value), 0, 1);
        }

        public void WriteByte(byte value)
        {
            _stream.WriteByte(value);
        }

        public void WriteBytes(byte[] value)
        {
            WriteInt(value.Length);
            _stream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// No length prefix is written; the reader must already know the length and use
        /// ReadBytes(int).
        /// </summary>
        public void WriteBytes(byte[] value, int offset, int length)
        {
            _stream.Write(value, offset, length);
        }

        public void WriteObj(object obj)
        {
            // obj must not be null, since GetType is called on it.
            var type = obj.GetType();
            // The type name goes first so ReadObj can pick the matching reader. Types other than
            // the seven checked below fall through to JSON.
            WriteString(type.ToString());

            if (type == typeof(string))
            {
                WriteString((string)obj);
                return;
            }

            if (type == typeof(int))
            {
                WriteInt((int)obj);
                return;
            }

            if (type == typeof(float))
            {
                WriteFloat((float)obj);
                return;
            }

            if (type == typeof(double))
            {
                WriteDouble((double)obj);
                return;
            }

            if (type == typeof(bool))
            {
                WriteBool((bool)obj);
                return;
            }

            if (type == typeof(byte))
            {
                WriteByte((byte)obj);
                return;
            }

            if (type == typeof(byte[]))
            {
                WriteBytes((byte[])obj);
                return;
            }

            var json = SerializeDeserializeHelper.SerializeToJsonString(obj);
            WriteString(json);
        }
    }
}
