// Stands in for java.net and java.security, which the app imports but does not use: one type each so
// that the namespaces exist.
namespace Java.Net
{
    public sealed class InetAddress
    {
        InetAddress()
        {
        }
    }
}

namespace Java.Security
{
    public sealed class MessageDigest
    {
        MessageDigest()
        {
        }
    }
}
