/*
 * Filter rule that claims projects whose name contains the configured text, ignoring case, sorted
 * by name. A null filter, null project or null name matches nothing, and an empty filter matches
 * every project that has a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AI.Enterprise.Contracts.Model.Project;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules;

public class ProjectNameFilterRule(string projectName) : IFilterRule<ProjectWithBaseSourceInfoModel>
{
    private readonly string _projectName = projectName;

    public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input)
        => input.Where(project => _projectName != null && project?.Name?.Contains(_projectName, StringComparison.OrdinalIgnoreCase) == true)
                .OrderBy(x => x.Name);
}
