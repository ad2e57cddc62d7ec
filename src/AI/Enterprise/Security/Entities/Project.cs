using System;
using AI.Enterprise.Contracts.Entities;
using AI.Enterprise.Models.Project;

namespace AI.Enterprise.Security.Entities
{
    /// <summary>
    /// Project entity identified by its Guid; SettingsId points at its scan settings.
    /// </summary>
    public class Project : Entity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid SettingsId { get; set; }
        public DateTime CreationDate { get; set; }
        public ProjectType ProjectType { get; set; }
        public string[] FilePatterns { get; set; }
        public DateTime? LastScanDate { get; set; }
    }
}
