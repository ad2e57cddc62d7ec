using System;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// A project's repository as the file content service checks it out: address, credentials,
    /// branch, Azure/TFS catalog (collection) and project, and the checkout folder.
    /// </summary>
    public class SourceControlSettings
    {
        public RepositoryType RepositoryType { get; set; }

        public string RepositoryUrl { get; set; }

        public SourceControlCredentalsType SourceControlCredentalsType { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public Guid? CredentialsId { get; set; }

        public string Branch { get; set; }

        public string Catalog { get; set; }

        public string Project { get; set; }

        public bool IncludeSubmodules { get; set; }

        public string CheckoutDir { get; set; }

        public bool UpdateSourcesBeforeScan { get; set; }
    }
}
