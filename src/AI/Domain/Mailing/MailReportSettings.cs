/*
 * A MessagePack-serialized report option holding only the compressReport flag.
 */
using MessagePack;

namespace AI.Domain.Mailing
{
    [MessagePackObject]
    public class MailReportSettings
    {
        [Key("compressReport")]
        public bool CompressReport { get; set; }
    }
}
