// The scans of the Enterprise server stand-in (see Program.cs). A started scan is queued, then goes
// through the stages that the notifications name (preparation, analysis, scanning, finalizing),
// each a configurable delay apart, and ends Completed, or CompletedWithError when some file could
// not be read. It works on the last uploaded sources: it unpacks the zip, leaves out binary files
// (those holding a zero byte), reads the others as UTF-8 text (a file that is not UTF-8 is a scan
// error) and looks for the stand-in's own simple rules in each line. The project's policy, if it
// checks one, is a JSON object of the most findings allowed per level, e.g. { "High": 0 }.
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using AI.Domain.Issue;
using AI.Domain.Scan.Enums;
using ScanProgressModel = AI.Enterprise.Contracts.ScanProgressModel;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Notifications.Messages;
using AI.Enterprise.Notifications.Messages.Scan;
using Messages.DataContracts.Enums;
using Newtonsoft.Json.Linq;

namespace EnterpriseServer;

public sealed class Scanner(Notifier notifier, TimeSpan stageDelay, ILogger<Scanner> logger)
{
    /// <summary>
    /// The stand-in runs its scans itself: this is the agent id its messages carry.
    /// </summary>
    public static readonly Guid AgentId = new("9a1e3f1c-55b8-4f5e-9a35-0d6f2f4c1e01");

    private static readonly (string Type, IssueLevel Level, Regex Pattern)[] Rules =
    {
        ("Hard-coded password", IssueLevel.High, new Regex(@"\b(password|passwd|pwd|secret|api_?key)\s*[:=]\s*[""'][^""']+[""']", RegexOptions.IgnoreCase)),
        ("SQL query built from strings", IssueLevel.High, new Regex(@"\b(select|insert|update|delete)\b.*[""']\s*\+", RegexOptions.IgnoreCase)),
        ("Code evaluation", IssueLevel.Medium, new Regex(@"\beval\s*\(")),
        ("Weak hash", IssueLevel.Medium, new Regex(@"\b(md5|sha1)\b", RegexOptions.IgnoreCase)),
        ("Insecure randomness", IssueLevel.Low, new Regex(@"\bnew\s+Random\s*\(|\bMath\.random\s*\(")),
        ("Plain HTTP address", IssueLevel.Potential, new Regex(@"http://(?!localhost|127\.0\.0\.1)", RegexOptions.IgnoreCase))
    };

    public static bool IsFinished(Stage stage) =>
        stage is Stage.Done or Stage.Completed or Stage.CompletedWithError or Stage.Failed or Stage.Aborted;

    /// <summary>
    /// Null when the project has a scan that has not finished yet.
    /// </summary>
    public Scan Start(Project project, ScanType scanType)
    {
        var scan = new Scan(project, scanType);
        lock (project.Scans)
        {
            if (project.Scans.Any(x => !IsFinished(x.Progress.Stage)))
            {
                return null;
            }
            project.Scans.Add(scan);
        }
        _ = Task.Run(() => RunAsync(scan));
        return scan;
    }

    private async Task RunAsync(Scan scan)
    {
        var project = scan.Project;
        var started = DateTime.UtcNow;
        try
        {
            await notifier.SendAsync(NotificationsConstants.ScanEnqueuedNotificationName,
                new ScanEnqueuedMessage(project.Id, project.BranchId, scan.Id), project.Id, project.BranchId, scan.Id);
            await Task.Delay(stageDelay);
            await notifier.SendAsync(NotificationsConstants.ScanStartedNotificationName,
                new ScanStartedMessage(AgentId, project.Id, project.BranchId, scan.Id), project.Id, project.BranchId, scan.Id);

            await ProgressAsync(scan, Stage.Preparation, null, 0);
            var files = Unpack(project.Sources);
            await ProgressAsync(scan, Stage.Preparation, null, 100);
            await Task.Delay(stageDelay);

            await ProgressAsync(scan, Stage.Analyzing, null, 0);
            var sources = files.Where(x => Array.IndexOf(x.Bytes, (byte)0) < 0).ToList();
            scan.FilesTotal = sources.Count;
            await ProgressAsync(scan, Stage.Analyzing, null, 100);
            await Task.Delay(stageDelay);

            await ProgressAsync(scan, Stage.Scanning, null, 0);
            var reported = 0;
            for (var i = 0; i < sources.Count; i++)
            {
                Check(scan, sources[i].Path, sources[i].Bytes);
                var percent = (i + 1) * 100 / sources.Count;
                if (percent - reported >= 10 && percent < 100)
                {
                    reported = percent;
                    await ProgressAsync(scan, Stage.Scanning, null, percent);
                }
            }
            await ProgressAsync(scan, Stage.Scanning, null, 100);
            await Task.Delay(stageDelay);

            await ProgressAsync(scan, Stage.Finalize, "StoringResults", 0);
            scan.PolicyState = CheckPolicy(scan);
            scan.Duration = DateTime.UtcNow - started;
            await ProgressAsync(scan, Stage.Finalize, "StoringResults", 100);
            await Task.Delay(stageDelay);

            await FinishAsync(scan, scan.Errors.IsEmpty ? Stage.Completed : Stage.CompletedWithError);
        }
        catch (Exception e)
        {
            logger.LogError(e, "Scan {} of {} failed", scan.Id, project.Name);
            scan.Errors.Enqueue(e.Message);
            await FinishAsync(scan, Stage.Failed);
        }
    }

    private async Task FinishAsync(Scan scan, Stage stage)
    {
        var project = scan.Project;
        await ProgressAsync(scan, stage, null, 100);
        await notifier.SendAsync(NotificationsConstants.ScanCompletedNotificationName,
            new ScanCompletedMessage(AgentId, project.Id, project.BranchId, scan.Id, stage), project.Id, project.BranchId, scan.Id);
    }

    private Task ProgressAsync(Scan scan, Stage stage, string subStage, int value)
    {
        var project = scan.Project;
        scan.Progress = new ScanProgressModel { Stage = stage, SubStage = subStage, Value = value };
        return notifier.SendAsync(NotificationsConstants.ScanProgressNotificationName,
            new ScanProgressMessage(AgentId, project.Id, project.BranchId, scan.Id, scan.Progress, Statistic(scan)),
            project.Id, project.BranchId, scan.Id);
    }

    public static ScanStatisticModel Statistic(Scan scan) => new()
    {
        High = scan.Count(IssueLevel.High),
        Medium = scan.Count(IssueLevel.Medium),
        Low = scan.Count(IssueLevel.Low),
        Potential = scan.Count(IssueLevel.Potential),
        Total = scan.Findings.Count,
        FilesTotal = scan.FilesTotal,
        FilesScanned = scan.FilesScanned,
        ScanDuration = scan.Duration,
        PolicyState = scan.PolicyState
    };

    /// <summary>
    /// The files of the zip with their paths in it; no sources are a failed scan.
    /// </summary>
    public static List<(string Path, byte[] Bytes)> Unpack(byte[] zip)
    {
        if (zip == null)
        {
            throw new InvalidOperationException("No sources are uploaded");
        }

        using var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read);
        return archive.Entries
            .Where(x => !x.FullName.EndsWith('/'))
            .Select(x =>
            {
                using var stream = x.Open();
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                return (x.FullName, bytes.ToArray());
            })
            .OrderBy(x => x.FullName, StringComparer.Ordinal)
            .ToList();
    }

    private static void Check(Scan scan, string path, byte[] bytes)
    {
        string text;
        try
        {
            text = new UTF8Encoding(false, true).GetString(bytes);
        }
        catch (DecoderFallbackException)
        {
            scan.Errors.Enqueue($"{path}: not UTF-8 text, not scanned");
            return;
        }

        var lines = text.Split('\n');
        for (var i = 0; i < lines.Length; i++)
        {
            foreach (var (type, level, pattern) in Rules)
            {
                if (pattern.IsMatch(lines[i]))
                {
                    scan.Findings.Enqueue(new Finding(type, level, path, i + 1, lines[i].Trim()));
                }
            }
        }
        scan.FilesScanned++;
    }

    private static PolicyState? CheckPolicy(Scan scan)
    {
        var policies = scan.Project.Policies;
        if (policies?.CheckSecurityPolicyAccordance != true)
        {
            return null;
        }

        var limits = ParsePolicy(policies.SecurityPolicies);
        return limits.Any(x => scan.Count(x.Key) > x.Value) ? PolicyState.Rejected : PolicyState.Confirmed;
    }

    /// <summary>
    /// The most findings allowed per level; anything but a JSON object of levels and counts throws.
    /// </summary>
    public static Dictionary<IssueLevel, int> ParsePolicy(string policy) =>
        JObject.Parse(policy).Properties().ToDictionary(
            x => Enum.Parse<IssueLevel>(x.Name, true),
            x => x.Value.Type == JTokenType.Integer && (int)x.Value >= 0 ? (int)x.Value : throw new FormatException($"{x.Name}: a count is expected"));
}
