using System;
using System.IO;
using System.Text.RegularExpressions;

namespace AI.Common.UpdateHost.States.Actions
{
    public abstract class BaseInitializationState: StateBase
    {
        public const string ZeroVersion = "0.0.0.0";

        protected abstract string GetAssemblyName();

        protected abstract string GetVersionProviderName();

        public BaseInitializationState()
        {
        }

        protected override void InternalBegin()
        {
            Context.CurrentVersion = GetCurrentVersion();
            Context.OutputFolder = GetOutputFolder();
        }

        private string GetCurrentVersion()
        {
            string assemblyName = GetAssemblyName();
            CustomAssemblyLoadContext context = null;
            try
            {
                context = new CustomAssemblyLoadContext();
                var assembly = context.LoadFromCurrentExecutingFolder(assemblyName);
                // Members are bound at runtime, so a missing member throws and is caught below; a
                // null InstallatorVersion or Version yields ZeroVersion.
                return NormalizeVersion(((dynamic)Activator.CreateInstance(assembly.GetType(GetVersionProviderName()))).InstallatorVersion?.Version ?? ZeroVersion);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Exception from {assemblyName}: {ex.Message}");
                Console.WriteLine($"Exception details: {ex}");
                return ZeroVersion;
            }
            finally
            {
                context?.CustomUnload();
            }
        }

        private string GetOutputFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AI Enterprise");
        }

        private static string NormalizeVersion(string version)
        {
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
