using System;
using AI.Enterprise.Models.Project;

namespace Messages.DataContracts
{
    /// <summary>
    /// A stored project; <see cref="SettingsId"/> points at its scan settings.
    /// </summary>
    public class Project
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
