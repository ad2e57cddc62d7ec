/*
 * Exposes the installer and client component versions and the full name-to-version map;
 * BaseVersionProvider implements it from a versions.json file.
 */
using Messages.DataContracts;
using System.Collections.Generic;

namespace AI.Common.Interfaces
{
    public interface IVersionProvider
    {
        ComponentVersion InstallatorVersion { get; }

        ComponentVersion ClientVersion { get; }

        IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions();
    }
}
