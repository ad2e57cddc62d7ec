/*
 * Builds, once per instance, a lookup from component name to version. It reads name/value pairs
 * from versions.json in the given directory, or in PathKeeper.CurrentExecutionDirectory when none
 * is passed. It then adds an ApplicationInspector entry holding the entry assembly's version. The
 * two version properties look up the keys that subclasses supply through the abstract names, and
 * return null when the key is absent.
 */
namespace AI.Common.Abstract
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    using AI.Common.Interfaces;

    using Messages.DataContracts;

    using Newtonsoft.Json;

    using Utilities.Common;

    public abstract class BaseVersionProvider : IVersionProvider
    {
        private readonly string _versionsDirectoryPath;

        private IReadOnlyDictionary<string, ComponentVersion> _componentVersions;

        protected BaseVersionProvider(string versionsDirectoryPath = null) => _versionsDirectoryPath = versionsDirectoryPath ?? PathKeeper.CurrentExecutionDirectory;

        public ComponentVersion InstallatorVersion => GetComponentVersions() is { } versions && versions.TryGetValue(InstallatorComponentName, out var installatorVersion) ? installatorVersion : null;

        public ComponentVersion ClientVersion => GetComponentVersions() is { } versions && versions.TryGetValue(ClientComponentName, out var clientVersion) ? clientVersion : null;

        public IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions()
        {
            if (_componentVersions is { })
            {
                return _componentVersions;
            }

            var versionsFilePath = Path.Combine(_versionsDirectoryPath, "versions.json");

            var componentVersions = new Dictionary<string, ComponentVersion>();
            // The cache is assigned before the file is read, so every later call returns this same
            // dictionary.
            _componentVersions = componentVersions;

            // When the file is missing, the result holds only the ApplicationInspector entry.
            if (File.Exists(versionsFilePath))
            {
                using (var streamReader = new StreamReader(versionsFilePath))
                {
                    var dict = (IDictionary<string, string>)new JsonSerializer().Deserialize(streamReader, typeof(IDictionary<string, string>));
                    foreach (var kvp in dict)
                    {
                        componentVersions.TryAdd(kvp.Key, new ComponentVersion(kvp.Key, kvp.Value));
                    }
                }
            }

            var clientVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            // TryAdd runs after the file entries, so an ApplicationInspector key in versions.json
            // keeps the file's value. For example, 2.0 from the file stays even when the assembly
            // reports 1.5.
            componentVersions.TryAdd("ApplicationInspector", new ComponentVersion("ApplicationInspector", clientVersion));

            return _componentVersions;
        }

        protected abstract string InstallatorComponentName { get; }

        protected abstract string ClientComponentName { get; }
    }
}
