/*
 * Base for states that launch the downloaded installer at DistributePath with the given arguments
 * through the shell. It throws if that file is missing. When asked to wait, a non-zero installer
 * exit code sets the context's ExitCode to UpdateError (22) instead of throwing. Without waiting,
 * the installer's exit code is never read.
 */
using AI.Common.PathUtils;
using System;
using System.Diagnostics;

namespace AI.ScanAgent.Common.UpdateHost.States.Actions
{
    public abstract class UpdateState : StateBase
    {
        protected SystemPath _distrPath => Context.DistributePath;

        protected void RunInstaller(string args, bool wait)
        {
            if (!_distrPath.FileExists())
            {
                throw new Exception($"No distr file available: {_distrPath}");
            }

            Console.WriteLine($"Running installer with args: {args}");

            var p = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    CreateNoWindow = false,
                    UseShellExecute = true,
                    FileName = _distrPath.ToString(),
                    Arguments = args
                }
            };

            p.Start();

            if (wait)
            {
                Console.WriteLine("Waiting installer process");
                p.WaitForExit();
                Console.WriteLine("Ok");

                // A failed install is recorded only in the context, so later states still run.
                if (p.ExitCode != 0)
                {
                    Console.WriteLine("New version is not installed, see installer logs");

                    Context.ExitCode = ExitCodes.UpdateError;
                }
            }
        }
    }
}
