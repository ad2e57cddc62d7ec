/*
 * Report template whose text body is stored as gzip-compressed base64 in CompressedData; Data
 * converts on each get and set through Pack and Unpack. MessagePack, using the string keys, and
 * Json.NET both build instances through the Guid constructor.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using AI.Domain.Report.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Domain.Report
{
    [MessagePackObject(false)]
    public class ReportTemplate
    {
        /// <summary>
        /// Guid.Empty, as from a missing id, is swapped for a new Guid, so no instance built here
        /// ends up with an empty Id.
        /// </summary>
        [SerializationConstructor, JsonConstructor]
        public ReportTemplate(Guid id)
        {
            // This is needed to correctly deserialize Id to _id on the client side.
            Id = id == Guid.Empty ? Guid.NewGuid() : id;
        }

        public ReportTemplate()
            : this(Guid.NewGuid())
        {
        }

        [Key("id")]
        public Guid Id { get; }

        [Key("name")]
        public string Name { get; set; }

        /// <summary>
        /// Excluded from both serializers, so only CompressedData travels; every read decompresses
        /// again, and assigning null stores null.
        /// </summary>
        [Key("data")]
        [JsonIgnore, IgnoreMember]
        public string Data
        {
            get => Unpack(CompressedData);
            set => CompressedData = Pack(value);
        }

        [Key("compressedData")]
        public string CompressedData { get; set; }

        [Key("isReadOnly")]
        public bool IsReadOnly { get; set; }

        [Key("isFavorite")]
        public bool IsFavorite { get; set; }

        [Key("type"), JsonConverter(typeof(StringEnumConverter))]
        public ReportType Type { get; set; }

        [Key("outputFileName")]
        public string OutputFileName { get; set; }

        [Key("userCreatorId")]
        public Guid? UserCreatorId { get; set; }

        [Key("creationDate")]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// UTF-8 bytes go through gzip and then base64; the GZipStream must be disposed before
        /// ToArray so its final block is written, and ToArray still works on the closed
        /// MemoryStream.
        /// </summary>
        public static string Pack(string dataToZip)
        {
            if (dataToZip == null)
                return null;

            var buffer = Encoding.UTF8.GetBytes(dataToZip);
            using (var ms = new MemoryStream())
            {
                using (var zip = new GZipStream(ms, CompressionMode.Compress, false))
                    zip.Write(buffer, 0, buffer.Length);

                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Reverses Pack: base64 decode, gunzip, UTF-8 decode; text that is not valid base64 makes
        /// FromBase64String throw.
        /// </summary>
        public static string Unpack(string data)
        {
            if (data == null)
                return null;

            using (var compressedStream = new MemoryStream(Convert.FromBase64String(data)))
            using (var outputStream = new MemoryStream())
            {
                using (var fileStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                    CopyTo(fileStream, outputStream);
                return Encoding.UTF8.GetString(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, the end of the stream.
        /// </summary>
        private static void CopyTo(Stream src, Stream dest)
        {
            var bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }
    }
}
