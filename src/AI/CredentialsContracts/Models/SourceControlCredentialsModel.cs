/*
 * Source control credential record in which Id and ProjectId key a CredentialsType and a
 * credential string.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class SourceControlCredentialsModel
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public CredentialsType Type { get; set; }

        public string Credentials { get; set; }
    }
}
