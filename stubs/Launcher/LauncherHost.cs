// Stands in for the host program: what Android does to start and run the app. It gives the app its
// files folder, creates the MainLauncher activity and drives the activities' lifecycle and the
// Application's start, sleep and resume, owns the main thread (the screen's thread), and carries out
// activity starts and the end of the process. Commands for the screen run on that thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public sealed class LauncherHost
    {
        readonly TextWriter console;
        readonly StringBuilder output = new StringBuilder();
        readonly List<Activity> activities = new List<Activity>();
        readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        Thread thread;
        Xamarin.Forms.Application loadedApplication;
        Xamarin.Forms.Application application;

        /// <summary>Keeps what the screen prints until Send or Start hands it over.</summary>
        public LauncherHost() : this(null)
        {
        }

        /// <summary>Writes what the screen prints to <paramref name="console"/> at once and ends the process with the app.</summary>
        public LauncherHost(TextWriter console)
        {
            this.console = console;
            Screen = new Screen(this);
        }

        internal Screen Screen { get; }

        /// <summary>True once the app's process has ended (KillProcess, or a crash on the main thread).</summary>
        public bool Ended
        {
            get { return ended.IsSet; }
        }

        /// <summary>The last full print of the screen.</summary>
        public string LastScreen
        {
            get { return Screen.Last; }
        }

        /// <summary>The activity in front, or null when the app is in the background.</summary>
        internal Activity Foreground
        {
            get { return activities.LastOrDefault(); }
        }

        internal Xamarin.Forms.Application Application
        {
            get { return application; }
        }

        /// <summary>
        /// Gives the app &lt;dataDir&gt;/files as its files folder (the Personal folder), starts the
        /// screen's thread and launches the [Activity(MainLauncher = true)] activity of the app assembly.
        /// Returns what the screen printed.
        /// </summary>
        public string Start(string dataDir)
        {
            string files = Path.Combine(Path.GetFullPath(dataDir), "files");
            Directory.CreateDirectory(files);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);

            Context.ActivityStarter = StartActivity;
            Android.OS.Process.KillHandler = Kill;
            FormsAppCompatActivity.ApplicationLoaded += (activity, app) => loadedApplication = app;

            Assembly appAssembly = AssemblyLoadContext.GetLoadContext(typeof(LauncherHost).Assembly).LoadFromAssemblyName(new AssemblyName("RalbeTo"));
            Type launcher = appAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
                throw new InvalidOperationException("The app has no [Activity(MainLauncher = true)].");

            var ready = new ManualResetEventSlim();
            thread = new Thread(() => ScreenLoop(ready)) { IsBackground = true, Name = "main" };
            thread.Start();
            ready.Wait();
            Execute(() => LaunchActivity(launcher), null);
            return TakeOutput();
        }

        /// <summary>Runs one screen command on the screen's thread and returns what the screen printed since the last call.</summary>
        public string Send(string command)
        {
            if (Ended)
                return TakeOutput() + "? the app is not running" + Environment.NewLine;
            Execute(() => Screen.Run(command), command);
            return TakeOutput();
        }

        /// <summary>Stops the screen's thread.</summary>
        public void Stop()
        {
            stop.Cancel();
            thread?.Join(TimeSpan.FromSeconds(5));
        }

        void ScreenLoop(ManualResetEventSlim ready)
        {
            AssemblyLoadContext.GetLoadContext(typeof(LauncherHost).Assembly).EnterContextualReflection();
            MainThread.Attach();
            ready.Set();
            while (!stop.IsCancellationRequested && !Ended)
            {
                try
                {
                    MainThread.Run(stop.Token);
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
        }

        /// <summary>Runs <paramref name="action"/> on the screen's thread, lets the work it queued run, then prints the screen.</summary>
        void Execute(Action action, string command)
        {
            var done = new ManualResetEventSlim();
            MainThread.Post(() =>
            {
                try
                {
                    if (command != null)
                        Write("> " + command);
                    Screen.InCommand = true;
                    action();
                    MainThread.RunPending();
                    Screen.InCommand = false;
                    Screen.Print();
                }
                catch (Exception e)
                {
                    Crash(e);
                }
                finally
                {
                    Screen.InCommand = false;
                    done.Set();
                }
            });
            WaitHandle.WaitAny(new[] { done.WaitHandle, ended.WaitHandle });
        }

        internal void Write(string line)
        {
            if (Ended)
                return;
            lock (output)
            {
                if (console != null)
                {
                    console.WriteLine(line);
                    console.Flush();
                }
                else
                {
                    output.AppendLine(line);
                }
            }
        }

        string TakeOutput()
        {
            lock (output)
            {
                string text = output.ToString();
                output.Clear();
                return text;
            }
        }

        /// <summary>Context.ActivityStarter: an activity of the app is started on the main thread; an ActionView Intent opens another app.</summary>
        bool StartActivity(Context context, Intent intent)
        {
            if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                MainThread.Post(() => LaunchActivity(intent.ComponentType));
                return true;
            }
            if (intent.Action == Intent.ActionView && intent.Data != null)
            {
                MainThread.Post(() => OpenInOtherApp(intent));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the activity and runs OnCreate and OnResume; the Application it loads gets its start
        /// (OnStart) in between, as Android's onStart follows onCreate, and its MainPage goes on the
        /// screen once the activity is resumed. An activity declared NoHistory leaves the stack when
        /// another one starts.
        /// </summary>
        void LaunchActivity(Type type)
        {
            Activity previous = Foreground;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            activities.Add(activity);
            loadedApplication = null;
            activity.PerformCreate(null);
            Xamarin.Forms.Application app = loadedApplication;
            if (app != null)
            {
                application = app;
                Screen.Load(app);
                app.SendStart();
            }
            activity.PerformResume();
            if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                activities.Remove(previous);
            Screen.Foreground(activity);
        }

        /// <summary>
        /// The user's back key with no page or dialog taking it: an activity that overrides
        /// OnBackPressed gets it; otherwise the activity finishes (OnPause, then the Application's
        /// sleep as the app leaves the screen) and the one below it, if any, comes back.
        /// </summary>
        internal void BackToActivity()
        {
            Activity activity = Foreground;
            MethodInfo onBack = activity.GetType().GetMethod(nameof(Activity.OnBackPressed), Type.EmptyTypes);
            if (onBack.DeclaringType != typeof(Activity) && !(activity is FormsAppCompatActivity))
            {
                activity.OnBackPressed();
                return;
            }
            activity.PerformPause();
            activities.Remove(activity);
            Activity below = Foreground;
            if (below != null)
            {
                Write("[" + activity.GetType().Name + " finished]");
                below.PerformResume();
                Screen.Foreground(below);
                return;
            }
            Write("[" + activity.GetType().Name + " finished: the app is in the background]");
            application?.SendSleep();
            Screen.Foreground(null);
        }

        /// <summary>
        /// Another app opens the Intent's address: the app goes to the background (the activity's
        /// OnPause, the Application's sleep) and, when the user comes back, returns (OnResume, the
        /// Application's resume).
        /// </summary>
        void OpenInOtherApp(Intent intent)
        {
            Activity activity = Foreground;
            activity?.PerformPause();
            application?.SendSleep();
            Write("[opened " + intent.Data + " in another app: the app is in the background]");
            activity?.PerformResume();
            application?.SendResume();
            Write("[back from the other app]");
            Screen.MarkDirty();
        }

        /// <summary>Android.OS.Process.KillHandler: the app's process ends.</summary>
        void Kill(int pid)
        {
            if (pid != Android.OS.Process.MyPid())
                return;
            Write("[process killed]");
            End(0);
        }

        /// <summary>An exception reached the main thread's loop: on Android the app stops and its process ends.</summary>
        void Crash(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Write("[app crashed] " + e);
            End(1);
        }

        void End(int exitCode)
        {
            ended.Set();
            stop.Cancel();
            if (console != null)
            {
                console.Flush();
                Environment.Exit(exitCode);
            }
        }
    }
}
