using System;
using Messages.DataContracts;
using Messages.DataContracts.PmTaint;

namespace Messages.Enterprise
{
    /// <summary>
    /// A project with what is known of its sources, as the services pass it on.
    /// </summary>
    public class ProjectWithSourceInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public ProgrammingLanguages Languages { get; set; }

        public ProgrammingLanguage Language { get; set; }

        public string RepositoryUrl { get; set; }
    }
}
