/*
 * Supplies component names to BaseVersionProvider and roots it at the folder that contains the
 * process's entry assembly.
 */
using System.IO;
using System.Reflection;

using AI.Common.Abstract;

namespace AI.Common.Services
{
    public sealed class VersionProvider : BaseVersionProvider
    {
        protected override string InstallatorComponentName => "ApplicationInspector";

        protected override string ClientComponentName => "AI.UX";

        public VersionProvider() : base(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location))
        {
        }
    }
}
