/*
 * Rule that picks projects whose name contains the configured text, ignoring case, and orders them
 * by name. A null text picks nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.Model.Project;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules
{
    public class ProjectNameFilterRule : IFilterRule<ProjectWithBaseSourceInfoModel>
    {
        private readonly string? _projectName;

        public ProjectNameFilterRule(string? projectName)
        {
            _projectName = projectName;
        }

        public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input) =>
            input
                .Where(project => _projectName != null &&
                                  project?.Name?.Contains(_projectName, StringComparison.OrdinalIgnoreCase) == true)
                .OrderBy(x => x.Name);
    }
}
