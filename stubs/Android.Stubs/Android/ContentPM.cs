// Stands in for android.content.pm (Mono.Android's Android.Content.PM): the package manager of a device
// on which this app is the only one installed, and the enums the app's attributes and permissions use.
using System;
using System.Reflection;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public class PackageInfo
    {
        public string PackageName { get; internal set; }

        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        /// <summary>
        /// The app's package: VersionName is the app assembly's informational version (without a
        /// "+revision" suffix), else its assembly version.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            Assembly app = Android.Stubs.Host.AppAssembly;
            string version = app?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            if (version != null && version.IndexOf('+') >= 0)
                version = version.Substring(0, version.IndexOf('+'));
            if (string.IsNullOrEmpty(version))
                version = app?.GetName().Version?.ToString();
            return new PackageInfo { PackageName = packageName, VersionName = version };
        }

        /// <summary>Always null: no other app is installed on this machine.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            return null;
        }
    }
}
