/*
 * Report credentials string tied by Guid to a global settings record, and the string is marked
 * JsonTraceIgnore.
 */
using System;
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;



namespace AI.Enterprise.Models.Credentials
{
    public class ReportCredentialsModel
    {
        public Guid Id { get; set; }
        public Guid GlobalSettingsId { get; set; }

        [JsonTraceIgnore]
        public string Credentials { get; set; }
    }
}
