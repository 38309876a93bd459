using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace RalbeTo.Tests
{
    // The launcher (stubs/Launcher, the host program stand-in) run in this process: each session loads
    // the launcher, the app, Xamarin.Forms and the stand-ins anew from the test output folder into its
    // own collectible load context, so every static of the app starts afresh. It is driven through
    // reflection with strings only. One session at a time (parallel tests are off).
    public sealed class LauncherSession : IDisposable
    {
        readonly Dictionary<string, string> savedEnv = new Dictionary<string, string>();
        AssemblyLoadContext context;
        object host;

        LauncherSession()
        {
        }

        /// <summary>What the screen printed at the start (the splash activity).</summary>
        public string StartOutput { get; private set; }

        /// <summary>The last full print of the screen.</summary>
        public string Screen
        {
            get { return (string)host.GetType().GetProperty("LastScreen").GetValue(host); }
        }

        /// <summary>True once the app's process has ended (KillProcess or a crash).</summary>
        public bool Ended
        {
            get { return (bool)host.GetType().GetProperty("Ended").GetValue(host); }
        }

        /// <summary>Sets the environment variables, then launches the app with <paramref name="dataDir"/> as the device's data folder.</summary>
        public static LauncherSession Start(string dataDir, IDictionary<string, string> env = null)
        {
            var session = new LauncherSession();
            env = env ?? new Dictionary<string, string>();
            // The launcher sets XDG_DOCUMENTS_DIR (the app's files folder); Dispose puts it back too.
            foreach (string name in env.Keys.Append("XDG_DOCUMENTS_DIR"))
                session.savedEnv.TryAdd(name, Environment.GetEnvironmentVariable(name));
            foreach (KeyValuePair<string, string> pair in env)
                Environment.SetEnvironmentVariable(pair.Key, pair.Value);
            string folder = AppContext.BaseDirectory;
            session.context = new SessionContext(folder);
            Type type = session.context.LoadFromAssemblyPath(Path.Combine(folder, "Launcher.dll")).GetType("Launcher.LauncherHost", true);
            session.host = Activator.CreateInstance(type);
            session.StartOutput = (string)session.Call("Start", dataDir);
            return session;
        }

        /// <summary>Runs one screen command; returns what the screen printed since the last one.</summary>
        public string Send(string command)
        {
            return (string)Call("Send", command);
        }

        public void Dispose()
        {
            Call("Stop");
            host = null;
            context.Unload();
            foreach (KeyValuePair<string, string> pair in savedEnv)
                Environment.SetEnvironmentVariable(pair.Key, pair.Value);
        }

        object Call(string method, params object[] args)
        {
            try
            {
                return host.GetType().GetMethod(method).Invoke(host, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        sealed class SessionContext : AssemblyLoadContext
        {
            readonly string folder;

            public SessionContext(string folder) : base("launcher-session", isCollectible: true)
            {
                this.folder = folder;
            }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(folder, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
