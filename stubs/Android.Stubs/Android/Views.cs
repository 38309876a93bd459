// Stands in for android.view (Mono.Android's Android.Views): a View keeps what is set on it; nothing is drawn.
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Resources Resources
        {
            get { return Context?.Resources; }
        }

        public ViewStates Visibility { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        /// <summary>Left, top, right, bottom; start and end count as left and right.</summary>
        public int[] Padding { get; } = new int[4];

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            Padding[0] = left;
            Padding[1] = top;
            Padding[2] = right;
            Padding[3] = bottom;
        }

        /// <summary>
        /// Start always becomes the left padding and end the right, unlike Android, which swaps
        /// them when the view's layout direction is right-to-left.
        /// </summary>
        public void SetPaddingRelative(int start, int top, int end, int bottom)
        {
            SetPadding(start, top, end, bottom);
        }

        protected virtual void OnDraw(Android.Graphics.Canvas canvas)
        {
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}
