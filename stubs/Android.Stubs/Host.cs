// Stands in for what an Android device knows about itself and the installed app: the settings
// (environment variables) that play the device's part, and the app assembly ("RalbeTo").
using System;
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
        public static Assembly AppAssembly
        {
            get
            {
                return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == AppAssemblyName)
                    ?? Assembly.GetEntryAssembly();
            }
        }
    }
}
