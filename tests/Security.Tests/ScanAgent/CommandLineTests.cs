/*
 * Tests the scan agent's command-line parsing. `ScanConsoleRunner.PrepareAgent` returns a parser
 * exit code and stores the parsed options in the static `CommandParameters`.
 * `CommandParameters.LoadAisa` does the same for the console client's own option set. Because that
 * state is static, each test reads it right after its own parse.
 */
using AI.Common.PathUtils;
using AI.Domain.Report.Enums;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using Xunit;

namespace Security.Tests.ScanAgent;

/// <summary>
/// `CommandParameters` is static, so tests in this collection do not run in parallel with each
/// other.
/// </summary>
[Collection(nameof(CommandParameters))]
public class CommandLineTests
{
    [Fact]
    public void AgentOptionsAreParsedIntoCommandParameters()
    {
        var projectId = Guid.NewGuid();
        var code = ScanConsoleRunner.PrepareAgent(new[]
        {
            "-u", "http://127.0.0.1:5000", "-t", "token", "--project-name", "demo",
            "--scan-target", "src/", "--reports-folder", "out", "--report-type", "owasp",
            "--full-scan", "--sync", "--project-id", projectId.ToString()
        });

        Assert.Equal(ParserExitCodes.Ok, code);
        Assert.Equal("http://127.0.0.1:5000", CommandParameters.ServerUri);
        Assert.Equal("token", CommandParameters.AccessToken);
        Assert.Equal("demo", CommandParameters.ProjectName);
        // The trailing slash of the scan target is trimmed during parsing.
        Assert.Equal("src", CommandParameters.ScanTarget.ToString());
        // The reports format is "html" although no format option was given.
        Assert.Equal("html", CommandParameters.Reports);
        Assert.Equal(ReportType.Owasp, CommandParameters.ReportType);
        Assert.True(CommandParameters.ReportTypeHasBeenSetByUser);
        // `--full-scan` turns incremental scanning off.
        Assert.False(CommandParameters.Incremental);
        Assert.True(CommandParameters.SynchronizeWithOtherInstances);
        Assert.Equal(projectId, CommandParameters.ProjectId);
        // Without `--s1` no scan result id is set.
        Assert.Null(CommandParameters.ScanResultId);

        // --s1 alone gives the scan result id.
        var firstScanResultId = Guid.NewGuid();
        // A second parse on its own stores the `--s1` value in the same static field.
        Assert.Equal(ParserExitCodes.Ok, ScanConsoleRunner.PrepareAgent(new[] { "--s1", firstScanResultId.ToString() }));
        Assert.Equal(firstScanResultId, CommandParameters.ScanResultId);
    }

    [Fact]
    public void SeveralReportTypesBecomeAUserReportName()
    {
        // A comma-separated list matches no single report type, so the type becomes `Unknown` and
        // the raw text is kept as the report name.
        Assert.Equal(0, ScanConsoleRunner.PrepareAgent(new[] { "--report-type", "Owasp,Sans" }));

        Assert.Equal(ReportType.Unknown, CommandParameters.ReportType);
        Assert.Equal("Owasp,Sans", CommandParameters.UserReportName);
    }

    [Fact]
    public void VersionSkipsTheScanTargetTrimming()
    {
        // With `-v`, the scan target keeps its trailing slash.
        Assert.Equal(0, ScanConsoleRunner.PrepareAgent(new[] { "-v", "--scan-target", "src/" }));

        Assert.True(CommandParameters.Version);
        Assert.Equal("src/", CommandParameters.ScanTarget.ToString());
    }

    [Theory]
    [InlineData(ParserExitCodes.HelpRequested, "--help")]
    [InlineData(ParserExitCodes.InvalidArgument, "--no-such-option")]
    [InlineData(ParserExitCodes.UnknownError, "-v", "--version")]
    [InlineData(ParserExitCodes.InvalidArgument, "--create-project")]
    [InlineData(ParserExitCodes.InvalidArgument, "--project-id", "not-a-guid")]
    public void BadCommandLineGivesTheParserExitCode(int expected, params string[] args)
    {
        Assert.Equal(expected, ScanConsoleRunner.PrepareAgent(args));
    }

    [Fact]
    public void ConsoleClientTakesItsOwnOptions()
    {
        Assert.Equal(0, CommandParameters.LoadAisa(new[] { "--create-project", "--status", "--no-wait", "--policy-settings-file", "policy.json" }));

        Assert.True(CommandParameters.CreateProjectIfNotExist);
        Assert.True(CommandParameters.Status);
        Assert.True(CommandParameters.NoWait);
        Assert.Equal("policy.json", CommandParameters.PolicySettingsPath.ToString());
    }
}
