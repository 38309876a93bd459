// Stands in for android.graphics.drawable (Mono.Android's Android.Graphics.Drawables) as the renderers use it.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}
