/*
 * Launcher splash activity, locked to portrait, that waits five seconds on a background task and
 * then opens MainActivity; NoHistory drops it from the back stack once it is left.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using RalbeTo.Droid;

namespace com.xamarin.sample.splashscreen
{
    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            base.OnCreate(savedInstanceState, persistentState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Task startupWork = new Task(() => { SimulateStartup(); });
            startupWork.Start();
        }

        /// <summary>
        /// The empty override swallows back presses, so the user cannot leave before MainActivity
        /// opens.
        /// </summary>
        public override void OnBackPressed()
        {
            // Prevent the back button from canceling the startup process
        }

        private async void SimulateStartup()
        {
            // StartActivity runs after the five-second delay on a thread-pool thread, not the UI
            // thread.
            await Task.Delay(5000); // Simulate a bit of startup work.
            StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
        }
    }
}
