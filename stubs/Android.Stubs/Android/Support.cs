// Stands in for the Android support libraries (Android.Support.V4.App/Content, Android.Support.V7.App):
// every permission is granted on this machine.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return Permission.Granted;
        }

        /// <summary>A drawable for resource <paramref name="id"/> (an empty 1x1 bitmap: resource images are not loaded here).</summary>
        public static Drawable GetDrawable(Context context, int id)
        {
            if (id == 0)
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x0");
            return new BitmapDrawable(context.Resources, Android.Graphics.BitmapFactory.Blank());
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>Grants every permission: the activity's OnRequestPermissionsResult gets Granted for each, on the main thread.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            Xamarin.Forms.Platform.Android.MainThread.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
    }
}
