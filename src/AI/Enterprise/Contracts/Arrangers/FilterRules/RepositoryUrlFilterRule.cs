/*
 * Keeps projects whose repository URL has the same host and path as the configured URL, so scheme,
 * port, query, trailing slashes and a .git suffix make no difference, and orders the kept projects
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.Model.Project;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules;

/// <summary>
/// Repository url filter rule
/// </summary>
public class RepositoryUrlFilterRule : IFilterRule<ProjectWithBaseSourceInfoModel>
{
    private readonly string _repositoryUrl;
    
    public RepositoryUrlFilterRule(string repositoryUrl)
    {
        _repositoryUrl = repositoryUrl;
    }
    
    
    public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input)
    {
        // A configured URL that is blank or not absolute matches nothing, because its prepared
        // form is empty.
        return input
            .Where(project => !_repositoryUrl.IsNullOrWhiteSpace() 
                               && !project.RepositoryUrl.IsNullOrWhiteSpace()
                               && PrepareUrl(_repositoryUrl) is { Length: > 0 } preparedUrl
                               && preparedUrl == PrepareUrl(project.RepositoryUrl))
            .OrderBy(x => x.Name);
    }
    
    private string PrepareUrl(string url)
    {
        // Returns an empty string when a non-blank address is not an absolute URI.
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            return string.Empty;
        var path = uri.AbsolutePath.TrimEnd('/');
        // The suffix is checked after trimming, so a path ending in repo.git/ also loses it.
        if (path.EndsWith(".git"))
            path = path[..^".git".Length];
	
        return uri.Host + path;
    }
}
