// Stands in for android.location (Mono.Android's Android.Locations): a location manager that reports one
// fixed position, from the setting RALBETO_LOCATION "lat,lng" (default "6.9271,79.8612"), on the main thread.
using System.Collections.Generic;
using System.Globalization;
using Android.OS;

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public class Location
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        readonly HashSet<ILocationListener> listeners = new HashSet<ILocationListener>();

        /// <summary>The position of setting RALBETO_LOCATION ("lat,lng", default "6.9271,79.8612").</summary>
        public Location GetLastKnownLocation(string provider)
        {
            string[] parts = Android.Stubs.Host.Setting("RALBETO_LOCATION", "6.9271,79.8612").Split(',');
            return new Location(provider)
            {
                Latitude = double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture),
            };
        }

        /// <summary>
        /// Registers the listener; the position is posted to the main thread
        /// (Xamarin.Forms.Platform.Android.MainThread) and given to it there unless it has been removed by then.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners)
                listeners.Add(listener);
            Xamarin.Forms.Platform.Android.MainThread.Post(() =>
            {
                lock (listeners)
                {
                    if (!listeners.Contains(listener))
                        return;
                }
                listener.OnLocationChanged(GetLastKnownLocation(provider));
            });
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners)
                listeners.Remove(listener);
        }
    }
}
