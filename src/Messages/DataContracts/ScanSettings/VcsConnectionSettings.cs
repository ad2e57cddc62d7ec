using System;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanSettings
{
    /// <summary>
    /// Connection to a project's repository with the secret of the chosen sign-in method.
    /// </summary>
    public class VcsConnectionSettings
    {
        public string RepositoryUrl { get; set; }

        public RepositoryType RepositoryType { get; set; }

        public SourceControlCredentialsType SourceControlCredentialsType { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string SshKey { get; set; }

        public string AzurePersonalAccessToken { get; set; }

        public bool IncludeSubmodules { get; set; }

        public Guid? CredentialsId { get; set; }
    }
}
