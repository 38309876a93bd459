/*
 * Declares one asynchronous operation that takes a URI string and yields a bool.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalbeTo.Interfaces
{
    public interface IAppHandler
    {
        Task<bool> LaunchApps(string uri);
    }
}
