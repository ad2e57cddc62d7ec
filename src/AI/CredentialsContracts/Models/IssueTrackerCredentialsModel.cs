/*
 * Issue tracker credential record made up of an Id, a CredentialsType and the credential string.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class IssueTrackerCredentialsModel
    {
        public Guid Id { get; set; }

        public CredentialsType Type { get; set; }

        public string Credentials { get; set; }
    }
}
