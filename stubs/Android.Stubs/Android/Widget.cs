// Stands in for android.widget (Mono.Android's Android.Widget): the text views the renderers set up and
// ArrayAdapter's drop-down rows; each keeps what is set on it.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public Typeface Typeface { get; private set; }

        public TypefaceStyle TypefaceStyle { get; private set; }

        public bool SingleLine { get; private set; }

        public InputTypes InputType { get; private set; }

        /// <summary>Start, top, end, bottom.</summary>
        public Drawable[] CompoundDrawablesRelative { get; } = new Drawable[4];

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }

        /// <summary>
        /// Only the flag is recorded; Android also limits the view to one line and scrolls its text
        /// horizontally.
        /// </summary>
        public void SetSingleLine(bool singleLine)
        {
            SingleLine = singleLine;
        }

        public void SetRawInputType(InputTypes type)
        {
            InputType = type;
        }

        /// <summary>
        /// The drawables are stored as given; Android also sets each drawable's bounds to its
        /// intrinsic size.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
        {
            CompoundDrawablesRelative[0] = start;
            CompoundDrawablesRelative[1] = top;
            CompoundDrawablesRelative[2] = end;
            CompoundDrawablesRelative[3] = bottom;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class Spinner : ViewGroup
    {
        public Spinner(Context context) : base(context)
        {
        }
    }

    public class ArrayAdapter<T>
    {
        readonly Context context;
        readonly IList<T> objects;

        /// <summary>
        /// textViewResourceId is ignored; Android builds rows from that layout.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            this.objects = objects;
        }

        /// <summary>A text row showing item <paramref name="position"/>, reusing <paramref name="convertView"/> when it is a TextView.</summary>
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var row = convertView as TextView ?? new TextView(context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
            };
            row.Text = objects[position]?.ToString();
            return row;
        }
    }
}
