using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using RalbeTo.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(RalbeTo.Droid.CustomEntryRenderer))]


namespace RalbeTo.Droid
{
    /// <summary>
    /// Gives CustomEntry a leading icon, chosen by name from the app's drawable resources, and
    /// turns off suggestions.
    /// </summary>
    public class CustomEntryRenderer : EntryRenderer
    {
        RalbeTo.Xaml.CustomEntry element;

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);


            if (Control != null)
            {
                // Sets only the no-suggestions flag as the raw input type.
                Control.SetRawInputType(Android.Text.InputTypes.TextFlagNoSuggestions);

                // Cast succeeds because this renderer is registered only for CustomEntry.
                element = (RalbeTo.Xaml.CustomEntry)this.Element;

                // Icon goes at the start edge, so it sits on the right in right-to-left layouts.
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(GetDrawable(element.Image), null, null, null);
            }
        }

        Android.Graphics.Drawables.BitmapDrawable GetDrawable(string imageEntryImage)
        {
            // you need to do this, because the user can give the the name of the drawable
            // sothat you need to pass the image name with the Context.PackageName to 
            // Resources.GetIdentifier()
            var image = this.Resources.GetIdentifier(imageEntryImage, "drawable", this.Context.PackageName);

            // The cast throws if the named resource is not a bitmap drawable.
            var drawableImage = ((BitmapDrawable)ContextCompat.GetDrawable(Context, image)).Bitmap;
            return new Android.Graphics.Drawables.BitmapDrawable(this.Resources, drawableImage);

        }

    }
}
