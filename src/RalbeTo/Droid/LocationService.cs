using System;
using Android.Content;
using Android.Locations;
using Android.OS;
using RalbeTo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(RalbeTo.Droid.LocationService))]
namespace RalbeTo.Droid
{
    /// <summary>
    /// Android implementation of ILocation over the LocationManager: ObtainMyLocation asks the GPS
    /// provider for updates and each position it reports raises locationObtained, until StopMyLocation.
    /// </summary>
    public class LocationService : Java.Lang.Object, ILocation, ILocationListener
    {
        LocationManager locationManager;

        public event EventHandler<ILocationEventArgs> locationObtained;

        public void ObtainMyLocation()
        {
            locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
        }

        public void StopMyLocation()
        {
            // Callers may stop before any request was made.
            if (locationManager != null)
            {
                locationManager.RemoveUpdates(this);
            }
        }

        public void OnLocationChanged(Location location)
        {
            locationObtained?.Invoke(this, new LocationEventArgs { lat = location.Latitude, lng = location.Longitude });
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }
    }

    public class LocationEventArgs : EventArgs, ILocationEventArgs
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
