// Stands in for android.media and android.telephony.gsm, which the app imports but does not use: one
// type each so that the namespaces exist.
namespace Android.Media
{
    public sealed class MediaScannerConnection
    {
        MediaScannerConnection()
        {
        }
    }
}

namespace Android.Telephony.Gsm
{
    public sealed class GsmCellLocation
    {
        GsmCellLocation()
        {
        }
    }
}
