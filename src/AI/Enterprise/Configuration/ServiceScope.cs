/*
 * Immutable description of one settings scope: its type, access and caching flags fixed at
 * construction, and a name. ScopeName returns the explicit name when one was given and is
 * non-empty, otherwise the ScopeType member's name, so passing null or an empty string gives the
 * same result.
 */
namespace AI.Enterprise.Configuration;

public class ServiceScope
{
    private readonly string _scopeName;

    public ServiceScope(ScopeType scopeType,
        bool canWrite = false,
        string scopeName = null,
        bool isOwn = false,
        bool noCache = false,
        bool needRuntimeReload = false,
        bool isPublic = false)
    {
        ScopeType = scopeType;
        CanWrite = canWrite;
        _scopeName = scopeName;
        IsOwn = isOwn;
        NoCache = noCache;
        NeedRuntimeReload = needRuntimeReload;
        IsPublic = isPublic;
    }

    public ScopeType ScopeType { get; }

    public bool CanWrite { get; }

    public bool IsOwn { get; }

    public bool NoCache { get; }

    public bool NeedRuntimeReload { get; }

    public bool IsPublic { get; }
    
    public string ScopeName => !string.IsNullOrEmpty(_scopeName) ? _scopeName : ScopeType.ToString();
}
