// Stands in for android.net.Uri (Mono.Android's Android.Net): the text of a URI, kept as given.
namespace Android.Net
{
    public sealed class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString ?? throw new System.ArgumentNullException(nameof(uriString)));
        }

        public override string ToString()
        {
            return text;
        }
    }
}
