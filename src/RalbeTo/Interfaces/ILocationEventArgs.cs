/*
 * Event payload contract: a latitude and longitude pair, both readable and writable doubles.
 */
namespace RalbeTo.Interfaces
{
    public interface ILocationEventArgs
    {
        double lat { get; set; }
        double lng { get; set; }
    }
}
