/*
 * Proxy credential record holding only an Id and its credential string.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class ProxyCredentialsModel
    {
        public Guid Id { get; set; }

        public string Credentials { get; set; }
    }
}
