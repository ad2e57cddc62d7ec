/*
 * Puts projects whose repository URL equals the given one ahead of the rest, and orders the
 * matching ones by name.
 */
using AI.Enterprise.Contracts.Model.Project;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Comparers
{
    public class RepositoryUrlComparer : BaseComparer, IComparer<ProjectWithBaseSourceInfoModel>
    {
        private readonly string _repositoryUrl;
        public RepositoryUrlComparer(string repositoryUrl)
        {
            _repositoryUrl = repositoryUrl;
        }

        public new int Compare(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            if (_repositoryUrl == null) { return 0; }

            // String == is ordinal and case-sensitive, so a URL that differs only in case or by a
            // trailing slash does not match.
            bool xComparingResult = x?.RepositoryUrl == _repositoryUrl;
            bool yComparingResult = y?.RepositoryUrl == _repositoryUrl;

            return CompareInternal(x, y, xComparingResult, yComparingResult);
        }
    }
}
