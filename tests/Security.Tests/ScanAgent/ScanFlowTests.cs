/*
 * Runs the scan agent's and the console client's Main methods end to end against a web server that
 * Program.Build makes in the test process. Each test starts a server on an OS-picked port and
 * asserts exit codes, written reports and the server's ServerState. Run resets the static
 * CommandParameters before every call, because each Main parses into those statics. The Collection
 * attribute puts these tests in one xUnit collection so they never run in parallel over those
 * shared statics. Sources writes fixture folders under a per-test temp folder, which DisposeAsync
 * deletes.
 */
using System.Reflection;
using AI.Common.PathUtils;
using AI.Domain.Report.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.ScanAgent.Common;
using EnterpriseServer;
using Messages.DataContracts.Enums;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Xunit;
using Agent = AI.ScanAgent.Program;
using ConsoleClient = AI.Aisa.Program;

namespace Security.Tests.ScanAgent;

/// <summary>
/// The scan agent's tasks from its start (and the console client's), against the Enterprise server
/// stand-in on a free port of 127.0.0.1.
/// </summary>
[Collection(nameof(CommandParameters))]
public sealed class ScanFlowTests : IAsyncLifetime
{
    /// <summary>
    /// Must match the value passed to the server's "--Tokens", since Run sends it as "-t" on every
    /// call that does not give its own.
    /// </summary>
    private const string Token = "agent-token";

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own random folder for
    /// sources, settings files and reports.
    /// </summary>
    private readonly SystemPath _work = SystemPath.CreateRandomTempDirectory();
    private WebApplication _server;
    private string _url;

    public async Task InitializeAsync()
    {
        // Port "0" lets the OS choose a free port, which is why the address is read back from Urls
        // only after StartAsync.
        _server = Program.Build(new[] { "--Port", "0", "--Tokens", Token, "--Projects", "demo", "--ScanStageDelay", "10" });
        await _server.StartAsync();
        _url = _server.Urls.First();
    }

    public async Task DisposeAsync()
    {
        await _server.DisposeAsync();
        _work.TryDelete();
    }

    /// <summary>
    /// Read from the server's container, so tests see the projects and scans the server actually
    /// holds.
    /// </summary>
    private ServerState State => _server.Services.GetRequiredService<ServerState>();

    [Fact]
    public void ScanUploadsTheTargetFollowsTheScanAndWritesTheReports()
    {
        // The PNG file is left out of the scanned count below, which is 2 of the 3 files. Its "\0"
        // is written as a zero byte because Sources casts each char to a byte.
        var target = Sources(("app.js", "const password = \"hunter2\";\nfetch(\"http://example.com\");\n"), ("lib/util.py", "hashlib.md5(data)\n"), ("logo.png", "PNG\0"));
        var reports = _work.Append("reports");

        Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "demo", "--scan-target", target.ToString(), "--reports-folder", reports.ToString(), "--reports", "json,xml"));

        var report = JObject.Parse(reports.Append("report.json").ReadAllText());
        Assert.Equal("Completed", (string)report["stage"]);
        Assert.Equal(2, (int)report["filesScanned"]);
        // Worked counts: one High, one Medium, no Low and one Potential finding across the two
        // text files.
        Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { "High", "Medium", "Low", "Potential" }.Select(x => (int)report["levels"][x]));
        Assert.Equal("lib/util.py", (string)report["findings"].Single(x => (string)x["level"] == "Medium")["file"]);
        Assert.Contains("Hard-coded password", reports.Append("report.xml").ReadAllText());
        var project = State.FindProject("demo");
        // Incremental because Run sets CommandParameters.Incremental to true before each call and
        // no "--full-scan" is given.
        Assert.Equal(ScanType.Incremental, Assert.Single(project.Scans).ScanType);
        // The project's languages are taken from the uploaded files, in this order:
        // JavaScript/TypeScript, then Python.
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.JavaScriptTypeScript, LegacyProgrammingLanguageGroup.Python }, project.Settings.ProgrammingLanguages);
    }

    [Fact]
    public void SettingsFileMakesTheProjectWithItsSettingsAndScansIt()
    {
        var target = Sources(("Main.java", "class Main { String sql = \"select * from t where id=\" + id; }\n"));
        var settings = _work.Append("shop.aiproj");
        settings.WriteAllText("{ \"ProjectName\": \"shop\", \"ProgrammingLanguages\": [ \"Java\" ], \"ScanModules\": [ \"MachineLearning\" ], \"JavaSettings\": { \"Version\": \"17\" } }");

        // "--full-scan" overrides the Incremental default that Run sets, giving ScanType.Full
        // below.
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-settings-file", settings.ToString(), "--scan-target", target.ToString(), "--full-scan"));

        var project = State.FindProject("shop");
        Assert.Equal(new[] { LegacyProgrammingLanguageGroup.Java }, project.Settings.ProgrammingLanguages);
        Assert.Equal(new[] { ScanModuleType.MachineLearning }, project.Settings.ScanModules);
        Assert.Equal(ScanType.Full, Assert.Single(project.Scans).ScanType);
        Assert.Equal(1, Assert.Single(project.Scans).Findings.Count);
    }

    [Fact]
    public void SettingsFileWithAnUnknownLanguageMakesNoProject()
    {
        var settings = _work.Append("cobol.aiproj");
        settings.WriteAllText("{ \"ProjectName\": \"cobol\", \"ProgrammingLanguages\": [ \"Cobol\" ], \"ScanModules\": [ \"CodePatternsAnalysis\" ] }");

        // "--scan-off" makes this a settings-only run. The unknown "Cobol" language stops it with
        // its own exit code before any project is created.
        Assert.Equal(ExitCodes.InvalidProgrammingLanguage, RunAgent("--project-settings-file", settings.ToString(), "--scan-off"));
        Assert.Null(State.FindProject("cobol"));
    }

    [Fact]
    public void ExportedSettingsAreASettingsFileOfTheProject()
    {
        var settings = _work.Append("shop.aiproj");
        settings.WriteAllText("{ \"ProjectName\": \"shop\", \"ProgrammingLanguages\": [ \"Python\" ], \"ScanModules\": [ \"CodePatternsAnalysis\" ], \"PythonSettings\": { \"CustomParameters\": \"-x\" } }");
        // Imports the project from a file first, so the export below has settings to write.
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-settings-file", settings.ToString(), "--scan-off"));
        var exported = _work.Append("exported.aiproj");

        Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "shop", "--settings-export-file", exported.ToString()));

        var file = JObject.Parse(exported.ReadAllText());
        Assert.Equal("shop", (string)file["ProjectName"]);
        Assert.Equal("Python", (string)file["ProgrammingLanguages"]!.Single());
        Assert.Equal("CodePatternsAnalysis", (string)file["ScanModules"]!.Single());
        Assert.Equal("-x", (string)file["PythonSettings"]!["CustomParameters"]);
        // The exported file must be accepted again as input, closing the round trip.
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-settings-file", exported.ToString(), "--scan-off"));
    }

    [Fact]
    public void StatusFollowsARunningScanToItsEnd()
    {
        var project = State.FindProject("demo");
        // Puts zipped sources straight on the project, so the scan below starts without an upload.
        project.Sources = Zip(Sources(("a.js", "eval(x)\n")));
        // A scanner with a 300 ms delay keeps the scan running long enough for the status command
        // to follow it.
        var slowScanner = new Scanner(_server.Services.GetRequiredService<Notifier>(), TimeSpan.FromMilliseconds(300), NullLogger<Scanner>.Instance);
        var scan = slowScanner.Start(project, ScanType.Full);

        // Without "--no-wait", "--status" returns only once the scan has finished, which is why
        // Completed can be asserted right after.
        Assert.Equal(ExitCodes.Ok, RunConsoleClient("--status", "--project-id", project.Id.ToString(), "--scan-result-id", scan.Id.ToString()));

        Assert.Equal(AI.Domain.Scan.Enums.Stage.Completed, scan.Progress.Stage);
        // An unknown scan result id, here a fresh Guid, ends with ScanRemoved.
        Assert.Equal(ExitCodes.ScanRemoved, RunConsoleClient("--status", "--no-wait", "--project-id", project.Id.ToString(), "--scan-result-id", Guid.NewGuid().ToString()));
    }

    [Fact]
    public void UpdatedPolicyDecidesTheExitCodeOfTheNextScans()
    {
        // Sources casts each char to a byte, so "é" lands in b.py as the single byte 0xE9 rather
        // than UTF-8.
        var target = Sources(("a.js", "eval(x)\n"), ("b.py", "caf\u00e9 = 1\n"));
        var policy = _work.Append("policy.json");
        policy.WriteAllText("{ \"Medium\": 0 }");

        // "--scan-off" only stores the policy (at most 0 Medium findings) on the project.
        Assert.Equal(ExitCodes.Ok, RunConsoleClient("--project-name", "demo", "--policy-settings-file", policy.ToString(), "--scan-off"));
        // Scanning a.js alone passes the stored policy. Scanning the whole folder with b.py then
        // fails it.
        Assert.Equal(ExitCodes.PoliticApproved, RunAgent("--project-name", "demo", "--scan-target", target.Append("a.js").ToString()));
        Assert.Equal(ExitCodes.FailedPoliciesAndNotCriticalError, RunAgent("--project-name", "demo", "--scan-target", target.ToString()));
        // A policy file without --scan-off is a scan, and its relative target is resolved.
        var relativeTarget = Path.GetRelativePath(Environment.CurrentDirectory, target.ToString());
        // Output captures stdout so the upload line can be checked for the absolute path that the
        // relative target resolves to.
        var output = Output(() => Assert.Equal(ExitCodes.FailedPoliciesAndNotCriticalError, RunConsoleClient("--project-name", "demo", "--policy-settings-file", policy.ToString(), "--scan-target", relativeTarget)));
        Assert.Contains($"Uploading {target}/", output);

        policy.WriteAllText("{ \"Medium\": \"none\" }");
        // A non-numeric limit is refused as InvalidPolicies.
        Assert.Equal(ExitCodes.InvalidPolicies, RunConsoleClient("--project-name", "demo", "--policy-settings-file", policy.ToString(), "--scan-off"));
        policy.WriteAllText("{ \"Medium\": 1 }");
        // With a limit of 1 given through "--policies-path", the same target ends with
        // NotCriticalErrorReceived instead of FailedPoliciesAndNotCriticalError.
        Assert.Equal(ExitCodes.NotCriticalErrorReceived, RunAgent("--project-name", "demo", "--scan-target", target.ToString(), "--policies-path", policy.ToString()));
    }

    [Fact]
    public void ExistingScanResultGetsItsReports()
    {
        var target = Sources(("a.js", "x = 1\n")).ToString();
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "demo", "--scan-target", target));
        var project = State.FindProject("demo");
        var reports = _work.Append("reports");

        // Passing an existing project id and scan result id asks for the reports of that result.
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-id", project.Id.ToString(), "--scan-result-id", project.Scans[0].Id.ToString(), "--scan-target", target, "--reports-folder", reports.ToString()));

        // No "--reports" is given, and report.html is the file that gets written.
        Assert.Contains("1 of 1 files scanned", reports.Append("report.html").ReadAllText());
    }

    [Fact]
    public void ListPrintsTheScanResultsOfTheProject()
    {
        var target = Sources(("a.js", "x = 1\n")).ToString();
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "demo", "--scan-target", target));
        Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "demo", "--scan-target", target));

        // Two scans were made above, so the listing must print both ids.
        var output = Output(() => Assert.Equal(ExitCodes.Ok, RunAgent("--project-name", "demo", "--list-results")));

        // Only output lines that parse as Guids are compared, in order, with the project's scan
        // ids.
        Assert.Equal(State.FindProject("demo").Scans.Select(x => x.Id.ToString()), output.Split('\n').Where(x => Guid.TryParse(x, out _)));
    }

    [Fact]
    public void VersionPrintsTheComponentVersions()
    {
        var output = Output(() => Assert.Equal(ExitCodes.Ok, RunAgent("-v")));

        // The whole output must be exactly one line in this format.
        Assert.Matches(@"^ApplicationInspector \d+\.\d+\.\d+\.\d+\n$", output);
    }

    [Theory]
    [InlineData(ExitCodes.ServerUriIsInvalid, "-u", "127.0.0.1:1", "--project-name", "demo")]
    [InlineData(ExitCodes.AccessTokenIsInvalid, "-t", "other-token", "--project-name", "demo")]
    [InlineData(ExitCodes.DirectoryNotFound, "--project-name", "demo", "--scan-target", "@no-such-folder")]
    [InlineData(ExitCodes.ProjectFileNotExists, "--project-settings-file", "@no-such.aiproj")]
    [InlineData(ExitCodes.InvalidReportsFolder, "--project-name", "demo", "--reports", "json")]
    [InlineData(ExitCodes.InvalidReportSettings, "--project-name", "demo", "--reports-folder", "@out", "--report-type", "Owasp")]
    [InlineData(ExitCodes.ProjectNotFound, "--project-name", "no-such-project")]
    public void ErrorsEndWithTheirExitCodes(int exitCode, params string[] args)
    {
        var target = Sources(("a.js", "x = 1\n"));

        // Cases that name no scan target get a fresh sources folder appended. "-u" and "-t" in a
        // case replace the values Run would inject, and "@name" becomes a path in the test folder.
        Assert.Equal(exitCode, RunAgent(args.Contains("--scan-target") ? args : args.Append("--scan-target").Append(target.ToString()).ToArray()));
    }

    private int RunAgent(params string[] args) => Run(Agent.Main, args);

    private int RunConsoleClient(params string[] args) => Run(ConsoleClient.Main, args);

    /// <summary>
    /// One process runs one command line: the options an earlier run set are cleared first. An
    /// argument "@name" is that name in the test's folder.
    /// </summary>
    private int Run(Func<string[], int> main, string[] args)
    {
        // Every public static field of CommandParameters goes back to its default (zero for value
        // types, null otherwise) so one run cannot leak options into the next.
        foreach (var field in typeof(CommandParameters).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
        // Restored after the reset. These are the defaults the tests rely on, such as the
        // Incremental scan type asserted earlier.
        CommandParameters.Incremental = true;
        CommandParameters.ReportType = ReportType.PlainReport;

        // The server's address and the token are added in front unless the arguments already carry
        // "-u" or "-t".
        var server = args.Contains("-u") ? Array.Empty<string>() : new[] { "-u", _url };
        var token = args.Contains("-t") ? Array.Empty<string>() : new[] { "-t", Token };
        // For example, "@out" becomes the "out" path inside this test's temp folder.
        return main(server.Concat(token).Concat(args.Select(x => x.StartsWith('@') ? _work.Append(x[1..]).ToString() : x)).ToArray());
    }

    private SystemPath Sources(params (string Path, string Text)[] files)
    {
        // The random eight-hex-digit suffix gives each call its own folder, such as
        // "src-1a2b3c4d".
        var folder = _work.Append("src-" + Guid.NewGuid().ToString("N")[..8]);
        foreach (var (path, text) in files)
        {
            var file = folder.Append(path);
            file.GetDirectoryPath().CreateDirectoryIfNotExists();
            // Each char is truncated to one byte, so text is written as Latin-1 and never as
            // UTF-8.
            file.WriteAllBytes(text.Select(x => (byte)x).ToArray());
        }
        return folder;
    }

    private static byte[] Zip(SystemPath folder)
    {
        // The random file is deleted first because ZipFile.CreateFromDirectory throws when the
        // destination file already exists.
        var zip = SystemPath.CreateRandomTempFile();
        zip.DeleteFile();
        System.IO.Compression.ZipFile.CreateFromDirectory(folder.ToString(), zip.ToString());
        var bytes = zip.ReadAllBytes();
        zip.DeleteFile();
        return bytes;
    }

    /// <summary>
    /// Runs the action with Console.Out redirected and returns what it printed.
    /// </summary>
    private static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so a failing assertion inside the action cannot leave the
            // console redirected for later tests.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
