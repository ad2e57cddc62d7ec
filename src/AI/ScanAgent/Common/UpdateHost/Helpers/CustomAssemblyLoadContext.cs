/*
 * Loads an assembly from the application's own folder into a collectible context, then walks its
 * references recursively. A reference is loaded only when a file with its name exists in that
 * folder. Each file is read through a stream that is disposed straight after loading. Load returns
 * null, so any other reference falls back to the default context. CustomUnload releases the
 * context and forces garbage collection so that the loaded assemblies can actually be freed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using AI.Common.PathUtils;

namespace AI.ScanAgent.Common.UpdateHost.Helpers
{
    public sealed class CustomAssemblyLoadContext : AssemblyLoadContext
    {
        private const string PrivateCoreLibName = "System.Private.CoreLib";

        /// <summary>
        /// Passing true makes the context collectible. Without it, Unload would throw.
        /// </summary>
        public CustomAssemblyLoadContext() : base(true)
        { }

        /// <summary>
        /// Unload only starts the unload. The assemblies are freed once nothing references them, so
        /// the method runs two collection passes with pending finalizers drained between them.
        /// </summary>
        public void CustomUnload()
        {
            Unload();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForFullGCComplete();
        }

        /// <summary>
        /// Returning null tells the runtime to resolve the name through the default load context.
        /// </summary>
        protected override Assembly Load(AssemblyName assemblyName)
        {
            return null;
        }

        public Assembly LoadFromCurrentExecutingFolder(string assemblyName)
        {
            var directory = AI.Common.PathUtils.SystemPath.GetExecutingDirectory();
            var file = directory.Append(assemblyName);

            if (!file.IsEmpty())
            {
                var assembly = LoadInternal(file);

                if (assembly != null)
                {
                    // Holds the simple names already loaded during this walk. It is shared across
                    // the recursion so each dependency is loaded once and reference cycles end.
                    var loadedAssemblies = new HashSet<string>();

                    LoadReferencedAssemblies(assembly, directory, loadedAssemblies);
                }

                return assembly;
            }

            return null;
        }

        private void LoadReferencedAssemblies(Assembly assembly, SystemPath directory, HashSet<string> loadedAssemblies)
        {
            var assemblyName = assembly.GetName().Name;

            // Names of every file in the folder with the extension removed, excluding the root
            // assembly's own name. These are used only to decide whether a matching file exists.
            var assemblyInOutputFolder = directory.EnumerateFiles()
                                                  .Select(x => x.GetNameWithoutExtension())
                                                  .Where(x => x != assemblyName)
                                                  .ToList();

            // System.Private.CoreLib is never loaded into this context, and names already loaded
            // are skipped.
            var referencedAssemblies = assembly.GetReferencedAssemblies().Where(x => !loadedAssemblies.Contains(x.Name) && x.Name != PrivateCoreLibName).ToList();

            foreach (var refAssemblyName in referencedAssemblies)
            {
                if (assemblyInOutputFolder.Contains(refAssemblyName.Name) && !loadedAssemblies.Contains(refAssemblyName.Name))
                {
                    // The path is always built as Name.dll. For example, a reference "Foo" with
                    // Foo.dll in the folder loads that file.
                    var fileName = $"{refAssemblyName.Name}.dll";
                    
                    var refAssemblyPath = directory.Append(fileName);

                    var refAssembly = LoadInternal(refAssemblyPath);

                    if (refAssembly != null)
                    {
                        // The name is recorded before the recursion, so a cycle such as A→B→A
                        // stops at the second visit.
                        loadedAssemblies.Add(refAssemblyName.Name);

                        LoadReferencedAssemblies(refAssembly, directory, loadedAssemblies);
                    }
                }
            }
        }

        private Assembly LoadInternal(SystemPath path)
        {
            using (FileStream stream = path.OpenFile(FileMode.Open, FileAccess.Read))
            {
                return (LoadFromStream(stream));
            }
        }
    }
}
