// Stands in for what an Android device knows about itself and the installed app: the settings
// (environment variables) that play the device's part, and the app assembly ("RalbeTo").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Stubs
{
    internal static class Host
    {
        public const string AppAssemblyName = "RalbeTo";

        /// <summary>The environment setting, or the default when it is unset or empty.</summary>
        public static string Setting(string name, string defaultValue)
        {
            string value = global::System.Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>The app assembly: the loaded assembly named RalbeTo, else the entry assembly.</summary>
        /// <summary>The assemblies of this stand-in's own load context (all of the process when
        /// that is the default one), so a host that loads the app several times sees one copy.</summary>
        public static IEnumerable<Assembly> LoadedAssemblies()
        {
            var context = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Host).Assembly);
            return context == System.Runtime.Loader.AssemblyLoadContext.Default ? AppDomain.CurrentDomain.GetAssemblies() : context.Assemblies;
        }

        public static Assembly AppAssembly
        {
            get
            {
                return LoadedAssemblies().FirstOrDefault(a => a.GetName().Name == AppAssemblyName)
                    ?? Assembly.GetEntryAssembly();
            }
        }
    }
}
