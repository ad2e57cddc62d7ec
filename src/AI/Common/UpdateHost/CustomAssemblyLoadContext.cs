/*
 * A collectible load context that loads an assembly from the executing assembly's folder, together
 * with each referenced assembly that has a same-named file there, recursively. CustomUnload
 * releases the context and forces collections so the loaded code can be freed. Dependencies not
 * loaded this way fall through Load, which returns null, to the default context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
#pragma warning disable 1591

namespace AI.Common.UpdateHost
{
    public sealed class CustomAssemblyLoadContext : AssemblyLoadContext
    {
        private const string PrivateCoreLibName = "System.Private.CoreLib";

        /// <summary>
        /// True makes the context collectible, which Unload requires.
        /// </summary>
        public CustomAssemblyLoadContext() : base(true)
        {
        }

        public void CustomUnload()
        {
            Unload();

            // Unload only starts unloading, and the context is freed once no references remain;
            // collecting, running finalizers and collecting again also releases objects that
            // finalizers let go.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            GC.WaitForFullGCComplete();
        }

        protected override Assembly Load(AssemblyName assemblyName)
        {
            // Returning null defers resolution to the default context, so only assemblies loaded
            // through LoadInternal belong to this one.
            return null;
        }

        public Assembly LoadFromCurrentExecutingFolder(string assemblyName)
        {
            var directory = GetExecutingFolder();
            var assemblyPath = Path.Combine(directory, assemblyName);
            if (assemblyPath != null)
            {
                var assembly = LoadInternal(assemblyPath);
                if (assembly != null)
                {
                    var loadedAssemblies = new HashSet<string>();
                    LoadReferencedAssemblies(assembly, directory, loadedAssemblies);  // this is a recursive call but it will exit when all referenced assemblies have been loaded.
                }
                
                return assembly;
            }

            return null;
        }

        private static string GetExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Load dependencies dynamically
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="directory"></param>
        /// <param name="loadedAssemblies"></param>
        private void LoadReferencedAssemblies(Assembly assembly, string directory, HashSet<string> loadedAssemblies)
        {
            //Find all references that we don't already have loaded.
            var existsDlls = Directory.GetFiles(directory).Where(x => !x.Contains(assembly.GetName().Name)).Select(Path.GetFileNameWithoutExtension).ToList();
            // System.Private.CoreLib and names already in the set are skipped; the root assembly
            // is never added to the set.
            var referencedAssemblies = assembly.GetReferencedAssemblies().Where(x => !loadedAssemblies.Contains(x.Name) && x.Name != PrivateCoreLibName).ToArray();
            // A reference is loaded as Name plus .dll only when such a file exists; the folder
            // scan drops any path containing the current assembly's name, so loading App also
            // drops App.Extras.dll.
            foreach (var referencedAssembly in referencedAssemblies.Where(x => existsDlls.Contains(x.Name) && !loadedAssemblies.Contains(x.Name)))
            {
                var dependentAssemblyName = referencedAssembly.Name + ".dll";
                var dependentAssemblyPath = Path.Combine(directory, dependentAssemblyName);
                var loadedReferencedAssembly = LoadInternal(dependentAssemblyPath);

                if (loadedReferencedAssembly != null)
                {
                    loadedAssemblies.Add(referencedAssembly.Name); // this will help prevent circle references

                    //look for other unloaded dependencies. This is a recursive call but it will exit because LoadReferencedAssemblies will check for loaded assemblies.
                    LoadReferencedAssemblies(loadedReferencedAssembly, directory, loadedAssemblies);
                }
            }
        }

        private Assembly LoadInternal(string path)
        {
            // FileMode.Open throws when the file is missing, so a failed load surfaces as an
            // exception.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return LoadFromStream(stream);
            }
        }
    }
}
