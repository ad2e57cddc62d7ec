/*
 * Reads component version strings once, from a versions.json file in a configured directory plus
 * the entry assembly's own version, and serves them from a cached dictionary. Subclasses name the
 * keys for the installer and client components, and InstallerVersion and ClientVersion look those
 * keys up, yielding null when a key is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AI.Common.PathUtils;
using AI.ScanAgent.Common.CommandLineHandling;
using AI.ScanAgent.Common.Interfaces;
using Messages.DataContracts;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.Abstract
{
    public abstract class BaseVersionProvider : IVersionProvider
    {
        /// <summary>
        /// Directory that holds versions.json; when the constructor gets the default path, it falls
        /// back to PathKeeper.CurrentExecutionDirectory.
        /// </summary>
        private readonly SystemPath _versionsDirectoryPath;
        /// <summary>
        /// Null until the first GetComponentVersions call; after that, every call returns this same
        /// dictionary without rereading the file.
        /// </summary>
        private IReadOnlyDictionary<string, ComponentVersion>? _componentVersions;

        protected BaseVersionProvider(SystemPath versionsDirectoryPath = default)
        {
            _versionsDirectoryPath = versionsDirectoryPath.OrIfEmpty(PathKeeper.CurrentExecutionDirectory);
        }

        public ComponentVersion? InstallerVersion => GetComponentVersions()?.TryGetValue(InstallerComponentName, out var ver) == true ? ver : null;

        public ComponentVersion? ClientVersion => GetComponentVersions()?.TryGetValue(ClientComponentName, out var ver) == true ? ver : null;

        public IReadOnlyDictionary<string, ComponentVersion> GetComponentVersions()
        {
            if (_componentVersions is not null)
            {
                return _componentVersions;
            }

            var versionsPath = _versionsDirectoryPath.Append("versions.json");
            var verDict = new Dictionary<string, ComponentVersion>();
            // The dictionary is cached before it is filled, so the entries added below show up
            // through the same instance.
            _componentVersions = verDict;

            if (versionsPath.FileExists())
            {
                using var versionsStr = new StreamReader(versionsPath.OpenFile(FileMode.Open, FileAccess.Read));
                // A missing file or a JSON null gives no entries, and each key becomes the
                // component name.
                foreach (var ver in ((IDictionary<string, string>?)new JsonSerializer().Deserialize(versionsStr, typeof(IDictionary<string, string>))).OrEmpty())
                {
                    verDict.TryAdd(ver.Key, new ComponentVersion(ver.Key, ver.Value));
                }
            }

            // Add ApplicationInspector manually
            var appInspectorVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
            // TryAdd keeps any ApplicationInspector entry already read from versions.json, and the
            // version may be null when there is no entry assembly.
            verDict.TryAdd("ApplicationInspector", new ComponentVersion("ApplicationInspector", appInspectorVersion));

            return _componentVersions;
        }

        protected abstract string InstallerComponentName { get; }

        protected abstract string ClientComponentName { get;}
    }
}
