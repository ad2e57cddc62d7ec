using AI.Enterprise.Contracts.Entities;
using AI.Domain.ExternalAuth.Enums;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Database enity to keep user mapping information from external provders.
    /// </summary>
    public class UserMappingsEntity
        : Entity
    {

        public long Id { get; set; }
        public long AuthProviderId { get; set; }
        /// <summary>
        /// Each row holds one field and its raw value, possibly comma-separated.
        /// </summary>
        public UserMappingFieldType Field { get; set; }
        public string Value { get; set; }
    }
}
