/*
 * Describes a certificate by its thumbprint, names, validity dates, issuer and an optional day
 * count before expiry. The object is immutable once built, and both MessagePack and Json.NET
 * rebuild it through its single constructor.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Contracts.Model
{
    [MessagePackObject]
    public class CertificateInfoModel
    {
        [Key("thumbprint")]
        public string Thumbprint { get; }
        [Key("friendlyName")]
        public string FriendlyName { get; }
        [Key("subjectName")]
        public string SubjectName { get; }
        [Key("dateStart")]
        public DateTime DateStart { get; }
        [Key("dateEnd")]
        public DateTime DateEnd { get; }
        [Key("daysBeforeExpiry")]
        public int? DaysBeforeExpiry { get; }
        [Key("issuer")]
        public string Issuer { get; }

        /// <summary>
        /// Both serializers match these parameters to the camel-case string keys by name, so their
        /// order can differ from the property order; here issuer comes before daysBeforeExpiry.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public CertificateInfoModel(string thumbprint,
            string friendlyName,
            string subjectName,
            DateTime dateStart,
            DateTime dateEnd,            
            string issuer,
            int? daysBeforeExpiry)
        {
            Thumbprint = thumbprint;
            FriendlyName = friendlyName;
            SubjectName = subjectName;
            DateStart = dateStart;
            DateEnd = dateEnd;
            Issuer = issuer;
            DaysBeforeExpiry = daysBeforeExpiry;
        }
    }
}
