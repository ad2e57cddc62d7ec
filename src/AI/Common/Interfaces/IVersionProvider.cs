/*
 * Exposes two specific component versions and a lookup of all component versions by name.
 */
namespace AI.Common.Interfaces
{
    using System.Collections.Generic;

    using Messages.DataContracts;

    public interface IVersionProvider
    {
        ComponentVersion InstallatorVersion { get; }

        ComponentVersion ClientVersion { get; }

        IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions();
    }
}
