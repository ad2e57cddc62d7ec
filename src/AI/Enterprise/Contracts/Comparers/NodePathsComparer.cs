/*
 * Ranks projects by how many of the given node paths appear in each project's path set, which is
 * looked up by project Id in the supplied map. A project counts as matching only if its share
 * clears the threshold and is not below the other project's share. Equal qualifying shares fall
 * back to name order.
 */
using AI.Enterprise.Contracts.Model.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Contracts.Comparers
{
    public class NodePathsComparer : BaseComparer, IComparer<ProjectWithBaseSourceInfoModel>
    {
        private readonly IDictionary<Guid, HashSet<string>> _vfs;
        private readonly IReadOnlyCollection<string> _nodePaths;
        /// <summary>
        /// A share must be strictly above this value, so exactly half does not count.
        /// </summary>
        private const double MinimumCorrelationRate = 0.5;

        public NodePathsComparer(IReadOnlyCollection<string> nodePaths, IDictionary<Guid, HashSet<string>> vfs)
        {
            _nodePaths = nodePaths;
            _vfs = vfs;
        }

        public new int Compare(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            if (_nodePaths == null) { return 0; }
            
            double xCorrelationRate = CalculateCorrelationRate(x);
            double yCorrelationRate = CalculateCorrelationRate(y);

            bool xComparingResult = xCorrelationRate != 0 && xCorrelationRate > MinimumCorrelationRate && xCorrelationRate >= yCorrelationRate;
            bool yComparingResult = yCorrelationRate != 0 && yCorrelationRate > MinimumCorrelationRate && xCorrelationRate <= yCorrelationRate;
            
            return CompareInternal(x, y, xComparingResult, yComparingResult);
        }

        private double CalculateCorrelationRate(ProjectWithBaseSourceInfoModel project)
        {
            if (_vfs != null && project != null && _vfs.TryGetValue(project.Id, out var projectVfs))
            {
                // Dividing by the larger set size penalises both missing and extra paths: 3 of 4
                // node paths found among 10 project paths gives 3/10 = 0.3.
                int maxElementsCount = projectVfs.Count >= _nodePaths.Count ? projectVfs.Count : _nodePaths.Count;
                return (double)_nodePaths.Count(path => projectVfs.Contains(path)) / maxElementsCount;
            }

            // A null project, a null map or an Id not in the map scores 0 and never matches.
            return 0;
        }
    }
}
