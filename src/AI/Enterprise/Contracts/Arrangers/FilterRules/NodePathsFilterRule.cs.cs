/*
 * Keeps projects whose path set overlaps the given node paths by more than half, looking each
 * project's set up in the map by its id, and returns the kept projects ordered by name.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.Model.Project;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules;

/// <summary>
/// Node paths filter rule
/// </summary>
public class NodePathsFilterRule : IFilterRule<ProjectWithBaseSourceInfoModel>
{
    private readonly IDictionary<System.Guid, HashSet<string>> _vfs;
    private readonly IReadOnlyCollection<string> _nodePaths;
    
    private const double MinimumCorrelationRate = 0.5;
    
    public NodePathsFilterRule(IReadOnlyCollection<string> nodePaths, IDictionary<System.Guid, HashSet<string>> vfs)
    {
        _nodePaths = nodePaths;
        _vfs = vfs;
    }
    
    
    private double CalculateVfsSimilarityRate(ProjectWithBaseSourceInfoModel project)
    {
        // A null input, a default id, or an id absent from the map scores 0, so Apply drops that
        // project.
        if ((null == _vfs) || (null == _nodePaths) || (null == project) || (project.Id == default) || !_vfs.TryGetValue(project.Id, out var projectVfs))
            return 0;
        
        // Dividing by the larger count keeps the rate between 0 and 1; for example 4 node paths, 5
        // project paths and 3 shared give 3/5 = 0.6, which passes. When both sets are empty, 0/0
        // yields NaN, which fails the comparison.
        var projectPathCount = (projectVfs.Count >= _nodePaths.Count) ? projectVfs.Count : _nodePaths.Count;
        
        // Count similar elements
        return (double) _nodePaths.Count(path => projectVfs.Contains(path)) / projectPathCount;
    }
    
    public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input)
    {
        return input
            .Where(project => CalculateVfsSimilarityRate(project) is var rate 
                              && rate != 0 
                              && rate > MinimumCorrelationRate)
            .OrderBy(x => x.Name);
    }
}
