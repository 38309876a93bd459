// Stands in for FormsAppCompatActivity of Xamarin.Forms.Platform.Android: the activity that hosts a
// Forms Application. Showing the Application's pages is the host's work; LoadApplication hands it over.
using System;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Host hook: raised by LoadApplication with the activity and the Application it loaded, for
        /// the host to show and to drive (SendStart, SendSleep, SendResume).
        /// </summary>
        public static event Action<FormsAppCompatActivity, global::Xamarin.Forms.Application> ApplicationLoaded;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>The Application given to LoadApplication.</summary>
        public global::Xamarin.Forms.Application LoadedApplication { get; private set; }

        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            LoadedApplication = application ?? throw new ArgumentNullException(nameof(application));
            ApplicationLoaded?.Invoke(this, application);
        }
    }
}
