/*
 * Base for update steps that launch the downloaded installer at Context.DistributePath through the
 * shell. When the caller waits, a nonzero installer exit code is recorded as ExitCode 22 in the
 * shared context rather than thrown. Without waiting, the installer's result is never checked.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace AI.Common.UpdateHost.States.Actions
{
    public abstract class UpdateState : StateBase
    {
        public UpdateState()
        {
        }

        protected string _distrPath => Context.DistributePath;

        protected void RunInstaller(string args, bool wait)
        {
            // DistributePath must already be set, which DownloadState does; a missing file throws
            // before any process starts.
            if (!File.Exists(_distrPath))
            {
                throw new Exception($"No distr file available: {_distrPath}");
            }

            Console.WriteLine($"Running installer with args: {args}");

            var process = new Process
            {
                StartInfo =
                {
                    CreateNoWindow = false,
                    UseShellExecute = true,
                    FileName = _distrPath,
                    Arguments = args
                }
            };

            process.Start();

            if (wait)
            {
                Console.WriteLine("Waiting installer process");

                process.WaitForExit();

                Console.WriteLine("Ok");

                if (process.ExitCode != 0)
                {
                    Console.WriteLine("New version is not installed, see installer logs");
                    Context.ExitCode = 22;
                }
            }
        }
    }
}
