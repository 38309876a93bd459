
/*
 * Declares a device-details lookup keyed by a string, plus a parameterless completion check.
 */
namespace RalbeTo.Interfaces
{
    public interface IGetDeviceData
    {
        IMEData getDeviceDetails(string emi);
        bool taskComplete();
    }
}
