// Stand-in for Plugin.DeviceInfo (CrossDeviceInfo): the app runs as if on Android. Version is the
// Android OS version from RALBETO_ANDROID_VERSION (default "10"; a release such as "8.1.0" as
// well); VersionNumber is that version as a System.Version.
using System;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform
    {
        Android,
        iOS,
        WindowsPhone,
        Windows,
        WindowsTablet,
        SurfaceHub,
        Xbox,
        IoT,
        Unknown,
        tvOS,
        watchOS,
        macOS,
        Tizen
    }

    public interface IDeviceInfo
    {
        string Version { get; }
        Version VersionNumber { get; }
        Platform Platform { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        static IDeviceInfo current;

        // Settable so tests can put in their own.
        public static IDeviceInfo Current
        {
            get => current ??= new DeviceInfoImplementation();
            set => current = value;
        }
    }

    public class DeviceInfoImplementation : IDeviceInfo
    {
        public string Version => Environment.GetEnvironmentVariable("RALBETO_ANDROID_VERSION") ?? "10";

        // "10" becomes 10.0; a version that does not parse gives 0.0.
        public Version VersionNumber
        {
            get
            {
                string v = Version;
                return System.Version.TryParse(v.Contains('.') ? v : v + ".0", out Version number) ? number : new Version(0, 0);
            }
        }

        public Platform Platform => Platform.Android;
    }
}
