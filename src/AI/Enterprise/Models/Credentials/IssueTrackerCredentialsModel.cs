/*
 * Pairs a credentials type with its credentials string, and the string is marked JsonTraceIgnore.
 */
using System;
using AI.CredentialsContracts;
using Newtonsoft.Json;
using Utilities.Serialization.Json.Attributes;



namespace AI.Enterprise.Models.Credentials
{
    public class IssueTrackerCredentialsModel
    {
        public CredentialsType Type { get; set; }

        [JsonTraceIgnore]
        public string Credentials { get; set; }
    }
}
