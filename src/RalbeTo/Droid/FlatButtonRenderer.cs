/*
 * Button renderer whose draw override just calls the base, so it draws like the stock renderer.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using RalbeTo.Droid;

namespace RalbeTo.Droid
{
    public class FlatButtonRenderer : ButtonRenderer
    {  

    protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
        }
    }
}
