/*
 * Stored black-box credential record in which Id and ProjectId key a typed credential string.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class BlackBoxCredentialsModel
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public CredentialsType Type { get; set; }

        public string Credentials { get; set; }
    }
}
