/*
 * Chains several project comparers, asking each one in the collection's order. The first non-zero
 * answer decides the pair. If every comparer returns 0, the projects are ordered by name, ignoring
 * case.
 */
using AI.Enterprise.Contracts.Model.Project;
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Comparers
{
    public class ProjectWithSourceInfoComparer : IComparer<ProjectWithBaseSourceInfoModel>
    {
        private readonly IReadOnlyCollection<IComparer<ProjectWithBaseSourceInfoModel>> _projectComparers;

        public ProjectWithSourceInfoComparer(IReadOnlyCollection<IComparer<ProjectWithBaseSourceInfoModel>> projectComparers)
        {
            _projectComparers = projectComparers;
        }

        public int Compare(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            // Earlier comparers take priority, and an empty collection leaves only the name order.
            foreach (var comparer in _projectComparers)
            {
                var compareResult = comparer.Compare(x, y);
                if (compareResult != 0) { return compareResult; }
            }

            int nameComparingResult = string.Compare(x?.Name, y?.Name, StringComparison.OrdinalIgnoreCase);
            // The result is clamped to -1, 0 or 1, and a null name sorts first.
            return nameComparingResult > 0 ? 1 : nameComparingResult < 0 ? -1 : 0;
        }
    }
}
