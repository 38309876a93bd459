// Stands in for android.provider.Settings.Secure (Mono.Android's Android.Provider): the Android id is
// the device id setting RALBETO_DEVICE_ID (default 358240051111110).
using Android.Content;

namespace Android.Provider
{
    public class Settings
    {
        public class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The value of setting <paramref name="name"/>; null for a setting this device does not have.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name == AndroidId)
                    return Android.Stubs.Host.Setting(Android.Telephony.TelephonyManager.DeviceIdSetting, Android.Telephony.TelephonyManager.DefaultDeviceId);
                return null;
            }
        }
    }
}
