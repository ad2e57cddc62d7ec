/*
 * Stored version control connection of a project, held in SourceSettings.VcsSettings: the
 * repository, the sign-in kind with user, password, SSH key or CredentialsId, the branch,
 * collection and project. It is a different type from
 * Messages.DataContracts.SourceControlSettings; the namespace tells them apart.
 */
using System;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanSettings
{
    /// <summary>
    /// Stored connection to the version control system that holds a project's sources.
    /// </summary>
    public class SourceControlSettings
    {
        public RepositoryType RepositoryType { get; set; }

        public string RepositoryUrl { get; set; }

        public SourceControlCredentialsType SourceControlCredentialsType { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string SshKey { get; set; }

        public string Branch { get; set; }

        public string ProjectCollection { get; set; }

        public string Project { get; set; }

        public bool IncludeSubmodules { get; set; }

        public Guid? CredentialsId { get; set; }
    }
}
