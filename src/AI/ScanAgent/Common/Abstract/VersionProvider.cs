/*
 * Loads component versions from versions.json into a dictionary once and caches it.
 * GetComponentVersions turns the file's name-to-version string map into ComponentVersion objects,
 * adds an ApplicationInspector entry from the entry assembly, and keeps the result.
 * InstallerVersion and ClientVersion look up their configured names in that cached map.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AI.Common.PathUtils;
using AI.ScanAgent.Common.Interfaces;
using Messages.DataContracts;
using Newtonsoft.Json;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.Abstract
{
    public class VersionProvider : IVersionProvider
    {
        private readonly SystemPath _versionsDirectoryPath;
        /// <summary>
        /// Null until the first GetComponentVersions call; after that, every call returns this same
        /// dictionary without reading the file again.
        /// </summary>
        private IReadOnlyDictionary<string, ComponentVersion> _componentVersions;
        public string InstallerComponentName { get; }
        public string ClientComponentName { get; }

        public VersionProvider(string installerComponentName, string clientComponentName, SystemPath versionsDirectoryPath = default)
        {
            InstallerComponentName = installerComponentName;
            ClientComponentName = clientComponentName;
            // OrIfEmpty falls back to the executing directory when no versions directory is
            // passed.
            _versionsDirectoryPath = versionsDirectoryPath.OrIfEmpty(SystemPath.GetExecutingDirectory());
        }

        /// <summary>
        /// The == true comparison makes a missing key give null instead of throwing.
        /// </summary>
        public ComponentVersion InstallerVersion => GetComponentVersions()?.TryGetValue(InstallerComponentName, out var version) == true ? version : null;

        public ComponentVersion ClientVersion => GetComponentVersions()?.TryGetValue(ClientComponentName, out var version) == true ? version : null;

        public IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions()
        {
            if (_componentVersions is not null)
            {
                return _componentVersions;
            }

            SystemPath versionConfigFile = _versionsDirectoryPath.Append("versions.json");
            var componentVersions = new Dictionary<string, ComponentVersion>();
            // The cache is assigned before the file is read, so if reading or deserializing
            // throws, later calls return this partly filled dictionary and do not retry the file.
            _componentVersions = componentVersions;

            if (versionConfigFile.FileExists())
            {
                using StreamReader file = new StreamReader(versionConfigFile.OpenFile(FileMode.Open, FileAccess.Read));
                foreach (KeyValuePair<string, string> component in ((IDictionary<string, string>)new JsonSerializer()
                             .Deserialize(file, typeof(IDictionary<string, string>))).OrEmpty())
                {
                    componentVersions.TryAdd(component.Key, new ComponentVersion(component.Key, component.Value));
                }
            }

            var aiVersion = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
            // Added after the file entries, and TryAdd keeps the first value, so an
            // ApplicationInspector key in versions.json wins; with no entry assembly the stored
            // version string is null.
            componentVersions.TryAdd("ApplicationInspector", new ComponentVersion("ApplicationInspector", aiVersion));

            return _componentVersions;
        }
    }
}
