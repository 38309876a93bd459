// Stands in for the Android main thread and its message queue (Looper/Handler) that Xamarin.Forms on
// Android posts to: a queue that whoever owns the main thread (the launcher, or a test) drains.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The main-thread queue. Device.BeginInvokeOnMainThread, Device.StartTimer, location updates and
    /// permission results are posted here. The thread that calls Attach, Run, RunUntil or RunPending
    /// first becomes the main thread and gets a SynchronizationContext that posts here, so awaits on it
    /// continue on it. Until a main thread exists, IsInvokeRequired is false (work done off any
    /// thread counts as done on the main thread) but posted work still waits in the queue.
    /// </summary>
    public static class MainThread
    {
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly SemaphoreSlim pending = new SemaphoreSlim(0);
        static readonly QueueContext context = new QueueContext();
        static int ownerThreadId;

        /// <summary>True when a main thread exists and the calling thread is not it.</summary>
        public static bool IsInvokeRequired
        {
            get
            {
                int owner = Volatile.Read(ref ownerThreadId);
                return owner != 0 && owner != Environment.CurrentManagedThreadId;
            }
        }

        /// <summary>True on the main thread.</summary>
        public static bool IsMainThread
        {
            get { return Volatile.Read(ref ownerThreadId) == Environment.CurrentManagedThreadId; }
        }

        /// <summary>A SynchronizationContext whose Post and Send queue work here.</summary>
        public static SynchronizationContext SynchronizationContext
        {
            get { return context; }
        }

        /// <summary>Makes the calling thread the main thread (replacing any earlier one) and installs the SynchronizationContext on it.</summary>
        public static void Attach()
        {
            Volatile.Write(ref ownerThreadId, Environment.CurrentManagedThreadId);
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Queues an action for the main thread; callable from any thread.</summary>
        public static void Post(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            queue.Enqueue(action);
            pending.Release();
        }

        /// <summary>
        /// Runs queued actions on the calling thread until the queue is empty, those queued meanwhile
        /// included; returns how many ran. An exception from an action propagates to the caller (the rest
        /// stay queued).
        /// </summary>
        public static int RunPending()
        {
            Claim();
            int count = 0;
            while (pending.Wait(0))
            {
                queue.TryDequeue(out Action action);
                count++;
                action();
            }
            return count;
        }

        /// <summary>Runs queued actions as they come until <paramref name="cancellationToken"/> is cancelled.</summary>
        public static void Run(CancellationToken cancellationToken)
        {
            Claim();
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    pending.Wait(cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                queue.TryDequeue(out Action action);
                action();
            }
        }

        /// <summary>Runs queued actions as they come until <paramref name="condition"/> holds (true) or <paramref name="timeout"/> passes (false).</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            Claim();
            DateTime end = DateTime.UtcNow + timeout;
            while (!condition())
            {
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                if (pending.Wait(left))
                {
                    queue.TryDequeue(out Action action);
                    action();
                }
            }
            return true;
        }

        static void Claim()
        {
            int owner = Volatile.Read(ref ownerThreadId);
            if (owner == 0)
                Attach();
            else if (owner != Environment.CurrentManagedThreadId)
                throw new InvalidOperationException("The main thread is another thread; call Attach to move it.");
            else if (SynchronizationContext.Current != context)
                SynchronizationContext.SetSynchronizationContext(context);
        }

        sealed class QueueContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                MainThread.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    MainThread.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                    if (error != null)
                        throw error;
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
