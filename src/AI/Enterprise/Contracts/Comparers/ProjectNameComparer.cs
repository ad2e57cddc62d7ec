/*
 * Puts projects whose name contains the given text, ignoring case, ahead of the others, and orders
 * the matching ones by name.
 */
using AI.Enterprise.Contracts.Model.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Contracts.Comparers
{
    public class ProjectNameComparer: BaseComparer, IComparer<ProjectWithBaseSourceInfoModel>
    {
        private readonly string _projectName;
        public ProjectNameComparer(string projectName)
        {
            _projectName = projectName;
        }

        public new int Compare(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            // A null search text switches this criterion off and returns 0 for every pair.
            if (_projectName == null) { return 0; }
            // A project whose Name is null counts as not matching the search text.
            var xComparingResult = x?.Name?.Contains(_projectName, StringComparison.OrdinalIgnoreCase) ?? false;
            // A partial match is enough: searching for "core" matches both "Core" and "AppCore".
            var yComparingResult = y?.Name?.Contains(_projectName, StringComparison.OrdinalIgnoreCase) ?? false;

            return CompareInternal(x, y, xComparingResult, yComparingResult);
        }
    }
}
