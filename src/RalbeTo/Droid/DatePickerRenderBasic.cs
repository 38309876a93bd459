/*
 * Date picker renderer that clears the native control's background after every draw.
 */
using Xamarin.Forms.Platform.Android;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Android.App;
using Android.Content.Res;
using Color = Xamarin.Forms.Color;

namespace RalbeTo.Droid
{
    public class DatePickerRenderBasic : DatePickerRenderer
    {
        
        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);


            // Runs after base drawing on each redraw, so any background reapplied meanwhile is
            // cleared again.
            Control.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
        }
    }
}
