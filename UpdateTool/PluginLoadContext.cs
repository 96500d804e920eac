/*
 * Loads a plugin assembly into its own AssemblyLoadContext and resolves that plugin's managed and
 * native dependencies from the plugin's location through AssemblyDependencyResolver.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Zenterix.UpdateTool
{
    public class PluginLoadContext : AssemblyLoadContext
    {
        private readonly AssemblyDependencyResolver _resolver;
        private readonly string                     _sPluginPath;

        public PluginLoadContext(string pluginPath)
        {
            _sPluginPath = pluginPath;
            _resolver    = new AssemblyDependencyResolver(pluginPath);
        }

        public Assembly Load()
        {
            // Loading from a stream that is closed right afterwards means the plugin file is not
            // held open once the assembly is in memory.
            var assemblyStream = new FileStream(_sPluginPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            var assembly       = LoadFromStream(assemblyStream);
            assemblyStream.Close();
            return assembly;
        }
        protected override Assembly Load(AssemblyName assemblyName)
        {
            // Returning null lets the runtime fall back to the default load context for assemblies
            // the resolver cannot place.
            var assemblyPath = _resolver.ResolveAssemblyToPath(assemblyName);
            if (assemblyPath != null)
            {
                return LoadFromAssemblyPath(assemblyPath);
            }

            return null;
        }

        protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
        {
            var libraryPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);
            if (libraryPath != null)
            {
                return LoadUnmanagedDllFromPath(libraryPath);
            }

            // IntPtr.Zero likewise hands unresolved native libraries back to the runtime's default
            // probing.
            return IntPtr.Zero;
        }
    }
}
