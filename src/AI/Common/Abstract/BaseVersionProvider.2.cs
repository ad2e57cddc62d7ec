/*
 * Loads component versions from a versions.json file that maps names to version strings, and keeps
 * the result for the life of the object. Subclasses supply the two component names that pick the
 * installer and client entries.
 */
using AI.Common.Interfaces;
using Messages.DataContracts;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utilities.Common;

namespace AI.Common.Abstract
{
    public abstract class BaseVersionProvider : IVersionProvider
    {
        private readonly string _versionsDirectoryPath;

        private IReadOnlyDictionary<string, ComponentVersion> _componentVersions;

        protected BaseVersionProvider(string versionsDirectoryPath = null)
        {
            // A null argument means the file is looked for in
            // PathKeeper.CurrentExecutionDirectory.
            _versionsDirectoryPath = versionsDirectoryPath ?? PathKeeper.CurrentExecutionDirectory;
        }

        protected abstract string InstallatorComponentName { get; }

        protected abstract string ClientComponentName { get; }

        /// <summary>
        /// Null when the named entry is absent, for example when versions.json does not exist.
        /// </summary>
        public ComponentVersion InstallatorVersion => GetComponentVersions()?.TryGetValue(InstallatorComponentName, out var version) == true ? version : null;

        public ComponentVersion ClientVersion => GetComponentVersions()?.TryGetValue(ClientComponentName, out var version) == true ? version : null;

        public IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions()
        {
            var versionsJsonFilePath = Path.Combine(_versionsDirectoryPath, "versions.json");

            // The first call fills the cache: a missing file caches an empty map, so this instance
            // never reads a file created later.
            if (_componentVersions == null)
            {
                if (File.Exists(versionsJsonFilePath))
                {
                    using (var file = new StreamReader(versionsJsonFilePath))
                    {
                        var serializer = new JsonSerializer();
                        var result = (IDictionary<string, string>)serializer.Deserialize(file, typeof(IDictionary<string, string>));
                        // Each version string is wrapped in a ComponentVersion together with its
                        // key, and the map stays keyed by the same component name.
                        _componentVersions = result.ToDictionary(x => x.Key, x => new ComponentVersion(x.Key, x.Value));
                    }
                }
                else
                {
                    _componentVersions = new Dictionary<string, ComponentVersion>();
                }
            }

            return _componentVersions;
        }
    }
}
