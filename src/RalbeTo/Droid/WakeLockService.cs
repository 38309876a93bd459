using Android.Content;
using Android.OS;
using RalbeTo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(RalbeTo.Droid.WakeLockService))]
namespace RalbeTo.Droid
{
    /// <summary>
    /// Android implementation of IWakeLock: holds a screen wake lock from the first call on, so the
    /// screen stays awake while the app runs.
    /// </summary>
    public class WakeLockService : IWakeLock
    {
        PowerManager.WakeLock wakeLock;

        public void wakelocki()
        {
            if (wakeLock == null)
            {
                PowerManager powerManager = (PowerManager)Android.App.Application.Context.GetSystemService(Context.PowerService);
                wakeLock = powerManager.NewWakeLock(WakeLockFlags.ScreenBright, "MyWakeLock");
            }
            if (!wakeLock.IsHeld)
            {
                wakeLock.Acquire();
            }
        }
    }
}
