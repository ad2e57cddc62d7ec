using System;
using Messages.DataContracts;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Contracts.Model.Project
{
    /// <summary>
    /// A project with what is known of its sources, the element that the arrangers and comparers
    /// order.
    /// </summary>
    public class ProjectWithBaseSourceInfoModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public ProgrammingLanguages Languages { get; set; }

        public ProgrammingLanguage Language { get; set; }

        public string RepositoryUrl { get; set; }
    }
}
