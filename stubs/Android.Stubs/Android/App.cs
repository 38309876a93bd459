// Stands in for android.app (Mono.Android's Android.App): Activity with the lifecycle methods the app
// overrides, the Application context, ActivityAttribute and ActivityManager.MemoryInfo.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    /// <summary>The declaration of an activity; a launcher finds the first one by MainLauncher.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool ResizeableActivity { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>The app's context, there before any activity.</summary>
    public class Application : Context
    {
        static readonly Application context = new Application();

        public static Context Context
        {
            get { return context; }
        }
    }

    /// <summary>
    /// An activity. Android calls the protected lifecycle methods; here the host does, through the
    /// public Perform* methods (the activity's OnBackPressed and OnRequestPermissionsResult are public).
    /// </summary>
    public class Activity : Context
    {
        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public void PerformResume()
        {
            OnResume();
        }

        public void PerformPause()
        {
            OnPause();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        public virtual void OnBackPressed()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public class ActivityManager
    {
        public class MemoryInfo
        {
            public long AvailMem { get; set; }

            public long TotalMem { get; set; }
        }
    }
}
