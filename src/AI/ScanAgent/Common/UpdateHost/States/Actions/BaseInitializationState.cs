using System;
using System.IO;
using System.Text.RegularExpressions;
using AI.Common.PathUtils;
using AI.ScanAgent.Common.UpdateHost.Helpers;

namespace AI.ScanAgent.Common.UpdateHost.States.Actions
{
    public abstract class BaseInitializationState : StateBase
    {
        public const string ZeroVersion = "0.0.0.0";

        protected abstract string GetAssemblyName();

        protected abstract string GetVersionProviderName();

        protected override void InternalBegin()
        {
            Context.CurrentVersion = GetCurrentVersion();
            Context.OutputFolder = GetOutputFolder();
        }

        private string GetCurrentVersion()
        {
            var library = GetAssemblyName();

            CustomAssemblyLoadContext ctx = null;

            try
            {
                ctx = new CustomAssemblyLoadContext();
                // This can return null. The following GetType call then throws, and the catch
                // turns that into ZeroVersion.
                var assembly = ctx.LoadFromCurrentExecutingFolder(library);

                dynamic versionProvider = Activator.CreateInstance(assembly.GetType(GetVersionProviderName()));

                var version = versionProvider.InstallatorVersion?.Version;

                return NormalizeVersion(version ?? ZeroVersion);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Exception from {library}: {ex.Message}");
                Console.WriteLine($"Exception details: {ex}");
            }
            finally
            {
                ctx?.CustomUnload();
            }

            return ZeroVersion;
        }

        private SystemPath GetOutputFolder()
        {
            return SystemPathTools.AsPath(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))
                   .Append("AI Enterprise");
        }

        private static string NormalizeVersion(string version)
        {
            // A null or empty input is returned unchanged. From GetCurrentVersion, null never
            // arrives because of the ?? substitution.
            if (string.IsNullOrEmpty(version))
            {
                return version;
            }

            var match = Regex.Match(version, @"(\d+).(\d+).(\d+).(\d+)");

            if (!match.Success)
            {
                throw new InvalidDataException(version);
            }

            return match.Value;
        }
    }
}
