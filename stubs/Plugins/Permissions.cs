// Stand-in for Plugin.Permissions (PermissionsImplementation): the Android activity hands it the
// results of permission requests. Nothing here asks for permissions, so no request is ever pending
// and the results are not needed: the call does nothing.
using Android.Content.PM;

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        static PermissionsImplementation current;

        // Settable so tests can put in their own (the method is virtual).
        public static PermissionsImplementation Current
        {
            get => current ??= new PermissionsImplementation();
            set => current = value;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
