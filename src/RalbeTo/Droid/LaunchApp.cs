/*
 * Opens a URI in whichever Android activity handles the view action, for callers that resolve it
 * through Xamarin.Forms DependencyService. It reports through an already-completed task whether an
 * activity was found.
 */
using Android.Content;
using Android.Net;
using Android.App;
using System;
using System.Threading.Tasks;
using RalbeTo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(RalbeTo.Droid.LaunchApp))]
namespace RalbeTo.Droid
{
    public class LaunchApp : IAppHandler
    {

        
        public Task<bool> LaunchApps(string uri)
        {
            
            bool canOpen = false;
            try
            {
                Android.Net.Uri uritwo = Android.Net.Uri.Parse(uri.ToString());
                Intent intent = new Intent(Intent.ActionView, uritwo);
                Forms.Context.StartActivity(intent);

                canOpen = true;

            }
            catch (ActivityNotFoundException)
            {
                // Only a missing handler gives false; other exceptions, including one from a null
                // uri, propagate to the caller.
                canOpen = false;

            }
            return Task.FromResult(canOpen);
        }
    }
}
