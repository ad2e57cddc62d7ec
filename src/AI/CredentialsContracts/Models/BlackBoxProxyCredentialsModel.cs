/*
 * Black-box proxy credential record keyed by Id and ProjectId, with no credential type.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class BlackBoxProxyCredentialsModel
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public string Credentials { get; set; }
    }
}
