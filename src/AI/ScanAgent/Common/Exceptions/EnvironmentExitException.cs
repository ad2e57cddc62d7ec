/*
 * Carries a process exit code, using the code's decimal text as the message so it can be read from
 * either ExitCode or Message.
 */
namespace AI.ScanAgent.Common.Exceptions;

public sealed class EnvironmentExitException : Exception
{
    public EnvironmentExitException(int exitCode) : base(exitCode.ToString())
    {
        ExitCode = exitCode;
    }

    public EnvironmentExitException(int exitCode, Exception innerException) : base(exitCode.ToString(), innerException)
    {
        ExitCode = exitCode;
    }

    /// <summary>
    /// Has a public setter, so it can be changed after construction and then differ from the
    /// message.
    /// </summary>
    public int ExitCode { get; set; }
}
