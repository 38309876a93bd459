// Stands in for java.lang (Mono.Android's Java.Lang): Object as the base of Android objects,
// Runtime's memory figures of this process, and Thread.Sleep.
using System;

namespace Java.Lang
{
    /// <summary>Base class of the Android objects (system services and listeners).</summary>
    public class Object
    {
    }

    /// <summary>The memory figures of this process's managed heap, in bytes.</summary>
    public class Runtime
    {
        static readonly Runtime runtime = new Runtime();

        Runtime()
        {
        }

        public static Runtime GetRuntime()
        {
            return runtime;
        }

        /// <summary>The most memory the heap may grow to.</summary>
        public long MaxMemory()
        {
            return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        }

        /// <summary>The memory the heap holds now, used and free.</summary>
        public long TotalMemory()
        {
            return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GC.GetTotalMemory(false));
        }

        /// <summary>The part of TotalMemory not in use.</summary>
        public long FreeMemory()
        {
            long used = GC.GetTotalMemory(false);
            return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, used) - used;
        }
    }

    public class Thread
    {
        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
        }
    }
}
