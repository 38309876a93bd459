// Stands in for android.os (Mono.Android's Android.OS) on this machine: Build from the machine's DMI
// data, StatFs over DriveInfo, the app's data and storage folders, the process (whose end a host hook
// may catch), PowerManager wake locks (recorded only), Bundle and PersistableBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Android.OS
{
    public class Bundle
    {
    }

    public class PersistableBundle
    {
    }

    /// <summary>The machine's maker and model from /sys/class/dmi/id, "unknown" where it cannot be read.</summary>
    public static class Build
    {
        const string Unknown = "unknown";

        static string Dmi(string name)
        {
            try
            {
                string value = File.ReadAllText("/sys/class/dmi/id/" + name).Trim();
                return value.Length == 0 ? Unknown : value;
            }
            catch (Exception)
            {
                return Unknown;
            }
        }

        public static string Serial { get; } = Dmi("product_serial");

        public static string Manufacturer { get; } = Dmi("sys_vendor");

        public static string Model { get; } = Dmi("product_name");

        /// <summary>The processor architecture, e.g. "x64".</summary>
        public static string Hardware { get; } = RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant();
    }

    public static class Environment
    {
        /// <summary>
        /// The app's files folder (the Personal folder, which the launcher points at it), even if it
        /// does not exist yet.
        /// </summary>
        public static Java.IO.File DataDirectory
        {
            get { return new Java.IO.File(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Personal, global::System.Environment.SpecialFolderOption.DoNotVerify)); }
        }

        /// <summary>The user's home folder.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile, global::System.Environment.SpecialFolderOption.DoNotVerify)); }
        }
    }

    /// <summary>
    /// The figures of the file system holding <c>path</c> (or its nearest existing parent), counted in
    /// blocks of 4096 bytes.
    /// </summary>
    public class StatFs
    {
        const long BlockSize = 4096;
        readonly DriveInfo drive;

        public StatFs(string path)
        {
            string dir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "/" : path);
            while (!Directory.Exists(dir) && System.IO.Path.GetDirectoryName(dir) != null)
                dir = System.IO.Path.GetDirectoryName(dir);
            drive = new DriveInfo(dir);
        }

        public long BlockSizeLong
        {
            get { return BlockSize; }
        }

        public long BlockCountLong
        {
            get { return drive.TotalSize / BlockSize; }
        }

        /// <summary>Free blocks, those reserved for root included.</summary>
        public long FreeBlocksLong
        {
            get { return drive.TotalFreeSpace / BlockSize; }
        }
    }

    public static class Process
    {
        /// <summary>
        /// Host hook: when set, KillProcess hands it the pid instead of ending this process (the
        /// launcher or a test then decides what ending the app means).
        /// </summary>
        public static Action<int> KillHandler { get; set; }

        public static int MyPid()
        {
            return global::System.Environment.ProcessId;
        }

        /// <summary>Ends this process (exit code 0) when <paramref name="pid"/> is its own; others are left alone.</summary>
        public static void KillProcess(int pid)
        {
            Action<int> handler = KillHandler;
            if (handler != null)
                handler(pid);
            else if (pid == MyPid())
                global::System.Environment.Exit(0);
        }
    }

    [Flags]
    public enum WakeLockFlags
    {
        Partial = 0x1,
        ScreenDim = 0x6,
        ScreenBright = 0xa,
        Full = 0x1a,
        AcquireCausesWakeup = 0x10000000,
        OnAfterRelease = 0x20000000,
    }

    /// <summary>Hands out wake locks; they record Acquire and Release and keep nothing awake.</summary>
    public class PowerManager : Java.Lang.Object
    {
        readonly List<WakeLock> wakeLocks = new List<WakeLock>();

        /// <summary>Every wake lock made so far.</summary>
        public IReadOnlyList<WakeLock> WakeLocks
        {
            get
            {
                lock (wakeLocks)
                    return wakeLocks.ToArray();
            }
        }

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            var wakeLock = new WakeLock(levelAndFlags, tag);
            lock (wakeLocks)
                wakeLocks.Add(wakeLock);
            return wakeLock;
        }

        public class WakeLock : Java.Lang.Object
        {
            DateTime heldUntil;

            internal WakeLock(WakeLockFlags flags, string tag)
            {
                Flags = flags;
                Tag = tag;
            }

            public WakeLockFlags Flags { get; }

            public string Tag { get; }

            public int AcquireCount { get; private set; }

            public int ReleaseCount { get; private set; }

            /// <summary>True from Acquire until Release, or until the timeout of Acquire(long) has passed.</summary>
            public bool IsHeld
            {
                get { return DateTime.UtcNow < heldUntil; }
            }

            public void Acquire()
            {
                AcquireCount++;
                heldUntil = DateTime.MaxValue;
            }

            public void Acquire(long timeout)
            {
                AcquireCount++;
                heldUntil = DateTime.UtcNow.AddMilliseconds(timeout);
            }

            public void Release()
            {
                ReleaseCount++;
                heldUntil = DateTime.MinValue;
            }
        }
    }
}
