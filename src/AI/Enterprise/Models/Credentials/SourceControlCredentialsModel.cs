/*
 * Pairs a credentials type with its credentials string, and the string is marked JsonTraceIgnore.
 */
using AI.CredentialsContracts;
using Newtonsoft.Json;
using System;
using Utilities.Serialization.Json.Attributes;



namespace AI.Enterprise.Models.Credentials
{
    public class SourceControlCredentialsModel
    {
        public CredentialsType Type { get; set; }

        [JsonTraceIgnore]
        public string Credentials { get; set; }
    }
}
