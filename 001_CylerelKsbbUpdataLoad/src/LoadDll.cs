/*
 * Lets the app load dependent assemblies that are embedded as manifest resources. The App
 * constructor registers the resolver, and whenever the runtime cannot find an assembly, the
 * handler loads the matching embedded resource from its bytes.
 */
using System;
using System.Reflection;

namespace Cylerel.KsbbUpdataLoad
{
    internal class LoadDll
    {
        public static void LoadResourceDll()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string dllName = new AssemblyName(args.Name).Name;

            // Example: a request for Newtonsoft.Json, Version=…, Culture=neutral looks up
            // Cylerel.KsbbUpdataLoad.DLL.Newtonsoft.Json.dll; returning null when that resource is
            // absent lets resolution fail normally.
            string resourceName = "Cylerel.KsbbUpdataLoad.DLL." + dllName + ".dll";
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null) return null;
                byte[] assemblyData = new byte[stream.Length];
                stream.Read(assemblyData, 0, assemblyData.Length);
                return Assembly.Load(assemblyData);
            }
        }
    }
}
