// Stands in for android.content (Mono.Android's Android.Content): Context with its system services,
// Intent, and the start of activities, which a host hook carries out.
using System;
using System.Text;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string PowerService = "power";
        public const string TelephonyService = "phone";

        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly PackageManager packageManager = new PackageManager();
        static readonly Resources resources = new Resources();
        static readonly Android.OS.PowerManager powerManager = new Android.OS.PowerManager();
        static readonly Android.Telephony.TelephonyManager telephonyManager = new Android.Telephony.TelephonyManager();
        static readonly Android.Locations.LocationManager locationManager = new Android.Locations.LocationManager();

        /// <summary>
        /// Host hook: starts the activity an Intent names (Intent.ComponentType) or handles an
        /// action such as ActionView. It returns false when nothing handles the Intent; StartActivity
        /// then throws ActivityNotFoundException, as Android does. Unset, nothing handles any Intent.
        /// </summary>
        public static Func<Context, Intent, bool> ActivityStarter { get; set; }

        public ContentResolver ContentResolver
        {
            get { return contentResolver; }
        }

        public Context ApplicationContext
        {
            get { return Android.App.Application.Context; }
        }

        public PackageManager PackageManager
        {
            get { return packageManager; }
        }

        /// <summary>The name of the app assembly.</summary>
        public string PackageName
        {
            get { return Android.Stubs.Host.AppAssemblyName; }
        }

        public Resources Resources
        {
            get { return resources; }
        }

        /// <summary>The system service of that name (PowerService, TelephonyService, LocationService); null for others.</summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case PowerService: return powerManager;
                case TelephonyService: return telephonyManager;
                case LocationService: return locationManager;
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            Func<Context, Intent, bool> starter = ActivityStarter;
            if (starter == null || !starter(this, intent))
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
        }
    }

    public class ContentResolver
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>An Intent for the activity class <paramref name="type"/> of this app.</summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type ?? throw new ArgumentNullException(nameof(type));
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>The activity class named by the Intent; null for an action Intent.</summary>
        public Type ComponentType { get; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public override string ToString()
        {
            var sb = new StringBuilder("Intent {");
            if (Action != null)
                sb.Append(" act=").Append(Action);
            if (Data != null)
                sb.Append(" dat=").Append(Data);
            if (Flags != 0)
                sb.Append(" flg=0x").Append(((int)Flags).ToString("x"));
            if (ComponentType != null)
                sb.Append(" cmp=").Append(ComponentType.FullName);
            return sb.Append(" }").ToString();
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>Present because MainActivity imports its static members; it has none that the app uses.</summary>
    public class ClipData
    {
    }
}
