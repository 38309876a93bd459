// Stands in for the Android platform services of Xamarin.Forms.Platform.Android (IPlatformServices,
// DeviceInfo, the system resources provider, the animation ticker), running on the MainThread queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Serves Xamarin.Forms' platform calls from the MainThread queue: BeginInvokeOnMainThread,
    /// StartTimer and the ticker post their work there, and IsInvokeRequired follows that queue's
    /// owner thread.
    /// </summary>
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly Assembly activityAssembly;

        public AndroidPlatformServices(Assembly activityAssembly)
        {
            this.activityAssembly = activityAssembly;
        }

        public bool IsInvokeRequired
        {
            get { return MainThread.IsInvokeRequired; }
        }

        public OSAppTheme RequestedTheme
        {
            // Always Light here, whereas the real service reads the device's night-mode setting.
            get { return OSAppTheme.Light; }
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            MainThread.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new MainThreadTicker();
        }

        /// <summary>The loaded assemblies, with the activity's assembly and the app assembly (RalbeTo) among them.</summary>
        public Assembly[] GetAssemblies()
        {
            var assemblies = new List<Assembly>(global::Android.Stubs.Host.LoadedAssemblies());
            if (activityAssembly != null && !assemblies.Contains(activityAssembly))
                assemblies.Add(activityAssembly);
            if (!assemblies.Any(a => a.GetName().Name == global::Android.Stubs.Host.AppAssemblyName))
            {
                try
                {
                    assemblies.Add(Assembly.Load(new AssemblyName(global::Android.Stubs.Host.AppAssemblyName)));
                }
                catch (FileNotFoundException)
                {
                }
            }
            return assemblies.ToArray();
        }

        public string GetHash(string input)
        {
            return Md5Hex(input);
        }

        public string GetMD5Hash(string input)
        {
            return Md5Hex(input);
        }

        static string Md5Hex(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        /// <summary>Android's text sizes (sp).</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return null;
            return await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Not used by Xamarin.Forms 5 on this platform.</summary>
        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException();
        }

        /// <summary>Starts an ActionView Intent for the URI (see Context.ActivityStarter).</summary>
        public void OpenUriAction(Uri uri)
        {
            var intent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString()));
            intent.AddFlags(global::Android.Content.ActivityFlags.NewTask);
            global::Android.App.Application.Context.StartActivity(intent);
        }

        /// <summary>Calls <paramref name="callback"/> on the main thread every <paramref name="interval"/> until it returns false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainThread.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication()
        {
            global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
        }

        /// <summary>There are no native views to measure.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Always an empty request here, whereas the real service measures the native view.
            return new SizeRequest();
        }
    }

    /// <summary>A phone screen of 1080x1920 pixels at 3 pixels per unit.</summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These figures are fixed and never change on rotation, unlike the real DeviceInfo, which
        /// reads the display metrics.
        /// </summary>
        public override Size PixelScreenSize
        {
            get { return new Size(1080, 1920); }
        }

        public override Size ScaledScreenSize
        {
            get { return new Size(360, 640); }
        }

        public override double ScalingFactor
        {
            get { return 3; }
        }
    }

    /// <summary>The system resources: none beyond what the app defines.</summary>
    internal sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // Always empty here, whereas the real provider fills it with the Device.Styles text
            // styles.
            return new ResourceDictionary();
        }
    }

    /// <summary>Animation frames, about 60 a second, signalled on the main thread.</summary>
    internal sealed class MainThreadTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer()
        {
            // Uses a fixed 16 ms System.Threading.Timer, not display-synced frames as on Android.
            // Each tick posts SendSignals to the MainThread queue, so frames run only while that
            // queue is being drained.
            timer = new Timer(_ => MainThread.Post(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
