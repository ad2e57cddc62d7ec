/*
 * Exposes the installer and client component versions, plus the full map of component names to
 * versions.
 */
using Messages.DataContracts;
using System.Collections.Generic;

namespace AI.ScanAgent.Common.Interfaces
{
    public interface IVersionProvider
    {
        ComponentVersion InstallerVersion { get; }
        ComponentVersion ClientVersion { get; }

        IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions();
    }
}
