// The in-memory state of the Enterprise server stand-in (see Program.cs): the access tokens it
// accepts and the tokens it has issued, and its projects with their settings, policy, uploaded
// sources and scans. Nothing is kept on disk: a restart starts empty.
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using AI.Domain.Issue;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Contracts;
using AuthResultModel = AI.Enterprise.Contracts.Model.AuthResultModel;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using Messages.DataContracts.Enums;
using Newtonsoft.Json.Linq;

namespace EnterpriseServer;

public sealed class ServerState
{
    private static readonly TimeSpan TokenLifetime = TimeSpan.FromMinutes(30);

    private readonly HashSet<string> _accessTokens;
    private readonly ConcurrentDictionary<string, DateTime> _issuedTokens = new();
    private readonly ConcurrentDictionary<string, string> _refreshTokens = new();
    private readonly ConcurrentDictionary<Guid, Project> _projects = new();

    public ServerState(IEnumerable<string> accessTokens)
    {
        _accessTokens = accessTokens.ToHashSet(StringComparer.Ordinal);
    }

    /// <summary>
    /// A sign-in with one of the configured access tokens gets a JWT (30 minutes) and a refresh
    /// token; any other access token gets null.
    /// </summary>
    public AuthResultModel SignIn(string accessToken) =>
        accessToken != null && _accessTokens.Contains(accessToken) ? Issue(accessToken) : null;

    public AuthResultModel Refresh(string refreshToken) =>
        refreshToken != null && _refreshTokens.TryRemove(refreshToken, out var accessToken) ? Issue(accessToken) : null;

    public bool IsIssued(string token) =>
        token != null && _issuedTokens.TryGetValue(token, out var expires) && expires > DateTime.UtcNow;

    public void SignOut(string token) => _issuedTokens.TryRemove(token, out _);

    private AuthResultModel Issue(string accessToken)
    {
        var expires = DateTime.UtcNow.Add(TokenLifetime);
        var token = Jwt(expires);
        var refreshToken = Jwt(expires.Add(TokenLifetime));
        _issuedTokens[token] = expires;
        _refreshTokens[refreshToken] = accessToken;
        return new AuthResultModel { AccessToken = token, RefreshToken = refreshToken, ExpiredAt = expires };
    }

    private static string Jwt(DateTime expires) =>
        new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            claims: new[] { new Claim("sub", Guid.NewGuid().ToString()), new Claim("jti", Guid.NewGuid().ToString()) },
            expires: expires));

    public Project FindProject(string name) =>
        _projects.Values.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

    public Project GetProject(Guid id) => _projects.GetValueOrDefault(id);

    public Project AddProject(ProjectSettingsUpdatedModel settings)
    {
        var project = new Project(settings.ProjectName);
        project.SetSettings(settings, null);
        _projects[project.Id] = project;
        return project;
    }

    public Project FindProjectByBranch(Guid branchId) => _projects.Values.FirstOrDefault(x => x.BranchId == branchId);
}

public sealed class Project
{
    public Project(string name)
    {
        Name = name;
    }

    public Guid Id { get; } = Guid.NewGuid();

    public Guid BranchId { get; } = Guid.NewGuid();

    public Guid SettingsId { get; } = Guid.NewGuid();

    public DateTime CreationDate { get; } = DateTime.UtcNow;

    public string Name { get; private set; }

    public ScanSettingsModel Settings { get; private set; }

    public SecurityPoliciesModel Policies { get; set; }

    /// <summary>
    /// The last uploaded sources: the zip as the agent sent it.
    /// </summary>
    public byte[] Sources { get; set; }

    public List<Scan> Scans { get; } = new();

    public ProjectModel ToModel() => new(Id, Name, SettingsId, CreationDate, default);

    /// <summary>
    /// Keeps the settings the agent sends (a project's common settings and its black-box settings)
    /// in the shape the server hands back (ScanSettingsModel): the white-box switches become the
    /// scan modules they stand for.
    /// </summary>
    public void SetSettings(ProjectSettingsUpdatedModel settings, BlackBoxSettingsModel blackBox)
    {
        var json = JObject.FromObject(settings);
        json["programmingLanguages"] = json["languages"];
        json.Remove("languages");
        json.Remove("whiteBoxSettings");
        var modules = new List<ScanModuleType>();
        var whiteBox = settings.WhiteBoxSettings;
        if (whiteBox?.StaticCodeAnalysisEnabled == true) modules.Add(ScanModuleType.MachineLearning);
        if (whiteBox?.PatternMatchingEnabled == true) modules.Add(ScanModuleType.CodePatternsAnalysis);
        if (whiteBox?.SearchForConfigurationFlawsEnabled == true) modules.Add(ScanModuleType.ConfigurationFlawsAnalysis);
        if (whiteBox?.SearchForVulnerableComponentsEnabled == true) modules.Add(ScanModuleType.SCA);
        if (whiteBox?.SearchWithScaEnabled == true) modules.Add(ScanModuleType.ScaNew);
        if (blackBox?.IsActive == true) modules.Add(ScanModuleType.BlackBox);
        json["scanModules"] = new JArray(modules.Select(x => x.ToString()));
        json["blackBoxSettings"] = blackBox == null ? null : JObject.FromObject(blackBox);
        Settings = json.ToObject<ScanSettingsModel>();
        Settings.Id = SettingsId;
        Name = settings.ProjectName ?? Name;
    }

    /// <summary>
    /// The languages of the sources, by the extensions of their files.
    /// </summary>
    public void ActualizeLanguages(IEnumerable<string> files)
    {
        var languages = files.Select(x => Path.GetExtension(x).ToLowerInvariant() switch
            {
                ".cs" or ".vb" => LegacyProgrammingLanguageGroup.NetCsharpVB,
                ".java" => LegacyProgrammingLanguageGroup.Java,
                ".js" or ".ts" => LegacyProgrammingLanguageGroup.JavaScriptTypeScript,
                ".go" => LegacyProgrammingLanguageGroup.Go,
                ".php" => LegacyProgrammingLanguageGroup.Php,
                ".py" => LegacyProgrammingLanguageGroup.Python,
                ".rb" => LegacyProgrammingLanguageGroup.Ruby,
                _ => LegacyProgrammingLanguageGroup.None
            })
            .Where(x => x != LegacyProgrammingLanguageGroup.None)
            .Distinct()
            .ToArray();
        if (languages.Length > 0)
        {
            Settings.ProgrammingLanguages = languages;
        }
    }
}

public sealed class Scan
{
    public Scan(Project project, ScanType scanType)
    {
        Project = project;
        ScanType = scanType;
    }

    public Guid Id { get; } = Guid.NewGuid();

    public Project Project { get; }

    public ScanType ScanType { get; }

    public DateTime ScanDate { get; } = DateTime.UtcNow;

    public ScanProgressModel Progress { get; set; } = new() { Stage = AI.Domain.Scan.Enums.Stage.InQueued };

    public int FilesTotal { get; set; }

    public int FilesScanned { get; set; }

    public TimeSpan Duration { get; set; }

    public PolicyState? PolicyState { get; set; }

    /// <summary>
    /// Queues, so that they can be read (a snapshot) while the scan adds to them.
    /// </summary>
    public ConcurrentQueue<Finding> Findings { get; } = new();

    public ConcurrentQueue<string> Errors { get; } = new();

    /// <summary>
    /// The reports the agent saved on the server (a zip).
    /// </summary>
    public byte[] Reports { get; set; }

    public int Count(IssueLevel level) => Findings.Count(x => x.Level == level);
}

/// <summary>
/// One finding: the rule that matched, its level, and where.
/// </summary>
public sealed record Finding(string Type, IssueLevel Level, string File, int Line, string Code);
