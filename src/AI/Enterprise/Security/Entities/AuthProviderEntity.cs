/*
 * Database row for one external authentication provider: its name, scheme and enabled flag, a Guid
 * link to its settings, and its creation and change times.
 */
using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;
using System;
using AI.Enterprise.Configuration;

#pragma warning disable CS1591

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Database entity for keeping common external authentication provider information.
    /// </summary>
    public class AuthProviderEntity
        : Entity
    {
        public long Id { get; set; }
        public Guid SettingsId { get; set; }
        public string Name { get; set; }
        public AuthProviderScheme Scheme { get; set; }
        public bool Enabled { get; set; }

        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
