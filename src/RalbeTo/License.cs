/*
 * Exposes one compile-time string constant, inlined into any code that reads Key.
 */
namespace RalbeTo
{
    public static class License
    {
      public const string  Key = "YOUR_LICENSE_KEY";
    }
}
