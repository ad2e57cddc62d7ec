/*
 * Mail credential record keyed by Id and ProjectId, holding the credentials as text.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class MailCredentialsModel
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public string Credentials { get; set; }
    }
}
