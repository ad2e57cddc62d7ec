using System;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Project entity identified only by its Guid.
    /// </summary>
    public class Project : Entity
    {
        public Guid Id { get; set; }
    }
}
