/*
 * Hosts the Xamarin.Forms app in a portrait activity. OnCreate sets the tab and toolbar layouts,
 * initializes Forms, loads App and then requests the whole permission list if any permission in it
 * is not yet granted. Permission results are passed to the Permissions plugin so its own requests
 * can complete, and each pause briefly holds a partial wake lock.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Plugin.Permissions;
using static Android.Content.ClipData;

namespace RalbeTo.Droid
{
    /// <summary>
    /// MainLauncher is false, so another activity starts the app. Screen size and orientation
    /// changes are handled without recreating the activity.
    /// </summary>
    [Activity(Label = "TELBEZO ZENVARO", Icon = "@drawable/TELBEZO", Theme = "@style/MainTheme", MainLauncher = false, ResizeableActivity = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The layout resources must be set before base.OnCreate, which uses them when it
            // builds the tab bar and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());

            // This one request code, 1, covers the whole permission array, not only location.
            const int RequestLocationId = 1;

            var requestedPermissions = new[] { Android.Manifest.Permission.ReadExternalStorage,
                   Android.Manifest.Permission.WriteExternalStorage,Android.Manifest.Permission.AccessCoarseLocation,
                Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessNetworkState,
            Android.Manifest.Permission.Bluetooth, Android.Manifest.Permission.BluetoothAdmin, Android.Manifest.Permission.BluetoothPrivileged,Android.Manifest.Permission.ReadPhoneState,
            Android.Manifest.Permission.Internet,Android.Manifest.Permission.BatteryStats,Android.Manifest.Permission.AccessWifiState,Android.Manifest.Permission.Camera,Android.Manifest.Permission.MediaContentControl
        };

            // If even one permission is missing, the full array is requested; the call returns
            // without waiting for the user's answer.
            if (!hasPermissions(this, requestedPermissions))
            {
                Android.Support.V4.App.ActivityCompat.RequestPermissions(this, requestedPermissions, RequestLocationId);
            }

        }


        /// <summary>
        /// Returns false at the first permission not granted. A null context or null array skips
        /// the check and returns true.
        /// </summary>
        public static bool hasPermissions(Context context, string[] permissions)
        {
            if (context != null && permissions != null)
            {
                foreach (string permission in permissions)
                {
                    if (ContextCompat.CheckSelfPermission(context, permission) != Permission.Granted)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        
        protected override void OnPause()
        {
            try
            {
                base.OnPause();
                PowerManager powerManager = (PowerManager)GetSystemService(Context.PowerService);
                // The timed Acquire releases the partial wake lock after 3000 ms, keeping the CPU
                // awake for up to three seconds after the activity pauses. Exceptions here,
                // including any from base.OnPause, are swallowed.
                PowerManager.WakeLock wakeLock = powerManager.NewWakeLock(WakeLockFlags.Partial, "MyWakeLock");
                wakeLock.Acquire(3000);
            }
            catch (Exception ex)
            {
            }
        }

        
    }
}
