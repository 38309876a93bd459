/*
 * Declares synchronous text printing and a bool-returning device check, with no asynchronous
 * variants.
 */
namespace RalbeTo.Interfaces
{
    public interface ISendToPrinter
    {
        void printText(string ccc);
        bool checkDevice();
    }
}
