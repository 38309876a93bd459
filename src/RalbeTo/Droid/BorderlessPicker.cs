/*
 * Renders a Xamarin.Forms picker on Android with a transparent background and single-line
 * sans-serif text, and defines a string adapter whose drop-down rows are forced visible at a fixed
 * size.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;
using Android.Widget;
using Picker = Xamarin.Forms.Picker;
using View = Android.Views.View;
using RalbeTo.Droid;
using Android.Graphics;



namespace RalbeTo.Droid
{
    public class BorderlessPicker : PickerRenderer
    {
        /// <summary>
        /// Adapter over a string list that reuses the base drop-down row and only adjusts its
        /// visibility and layout size.
        /// </summary>
        internal class SpinnerAdapter : ArrayAdapter<string>
        {
            public SpinnerAdapter(Context context, int id, IList<string> items) : base(context, id, items)
            {
            }

            public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            {
                convertView = base.GetDropDownView(position, convertView, parent);
                convertView.Visibility = ViewStates.Visible;

                ViewGroup.LayoutParams Viewlayout = convertView.LayoutParameters;

                // LayoutParams sizes are raw pixels, so each row is 60 by 300 pixels whatever the
                // screen density; the params are reassigned so the view picks up the change.
                Viewlayout.Height = 60;
                Viewlayout.Width = 300;

                convertView.LayoutParameters = Viewlayout;
                return convertView;
            }
        }

        private static int selectedIndex = -1;
        bool initialized;
        private Android.Widget.Spinner picker;

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            // Skipped while no native control exists.
            if (Control != null)
            {
                Control.SetBackgroundColor(global::Android.Graphics.Color.Transparent);

                ((TextView)Control).SetSingleLine(true);                
                ((TextView)Control).SetTypeface(Android.Graphics.Typeface.SansSerif, Android.Graphics.TypefaceStyle.Normal);
            }
        }        
    }
}
