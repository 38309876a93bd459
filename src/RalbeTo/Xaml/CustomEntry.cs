using Xamarin.Forms;

namespace RalbeTo.Xaml
{
    /// <summary>
    /// Entry that carries the name of a drawable in Image; on Android CustomEntryRenderer shows that
    /// drawable at the start edge of the field.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomEntry), string.Empty);

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
