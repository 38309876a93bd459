/*
 * Renders a Xamarin.Forms entry on Android as a text field with a transparent background, custom
 * padding and a sans-serif normal typeface.
 */
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidColor = Android.Graphics.Color;

namespace RalbeTo.Droid
{
    public class BorderLessTextBox : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Control is null until the native text field exists, so styling is skipped then.
            if (Control != null)
            {
                Control.SetBackgroundColor(AndroidColor.Transparent);
                Control.SetPadding(50, 50, 50, 50);
                Control.SetPaddingRelative(10, 10, 10, 10);            
                ((TextView)Control).SetTypeface(Android.Graphics.Typeface.SansSerif, Android.Graphics.TypefaceStyle.Normal);

            }
        }

       
    }
}
