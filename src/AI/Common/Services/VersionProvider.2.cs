/*
 * Gives the base version provider fixed installer and client component names, passing null to its
 * constructor.
 */
using AI.Common.Abstract;

namespace AI.Common.Services
{
    public sealed class VersionProvider : BaseVersionProvider
    {
        public VersionProvider() : base(null)
        {
        }

        protected override string InstallatorComponentName => "ApplicationInspector";
        protected override string ClientComponentName => "AI.UX";
    }
}
