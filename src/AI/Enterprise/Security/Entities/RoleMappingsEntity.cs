using AI.Enterprise.Contracts.Entities;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Database entity to keep mapping information from external user groups and internal Role.
    /// </summary>
    public class RoleMappingsEntity
        : Entity
    {
        public long Id { get; set; }

        public long AuthProviderId { get; set; }

        public string Field { get; set; }

        /// <summary>
        /// One string stores the whole array of values from the role mapping model.
        /// </summary>
        public string Values { get; set; }

        /// <summary>
        /// Null means the mapping names no global role.
        /// </summary>
        public long? GlobalRoleId { get; set; }
    }
}
