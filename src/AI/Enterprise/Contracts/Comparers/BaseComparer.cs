/*
 * Ranks a pair of projects by a yes/no criterion: one that meets it sorts first, and two that both
 * meet it are ordered by name.
 */
using AI.Enterprise.Contracts.Model.Project;
using System;

namespace AI.Enterprise.Contracts.Comparers
{
    public class BaseComparer
    {
        protected int CompareInternal(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y, bool xCompareResult, bool yCompareResult)
        {
            // When neither project matches, the result is 0, so a chaining comparer moves on to
            // its next criterion.
            if (xCompareResult && yCompareResult) { return CompareNames(x, y); }
            if (xCompareResult) { return -1; }
            if (yCompareResult) { return 1; }
            return 0;
        }

        private int CompareNames(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            int nameComparingResult = string.Compare(x?.Name, y?.Name, StringComparison.OrdinalIgnoreCase);
            // string.Compare puts a null name before any other name, and the result is clamped to
            // -1, 0 or 1.
            return nameComparingResult > 0 ? 1 : nameComparingResult < 0 ? -1 : 0;
        }
    }
}
