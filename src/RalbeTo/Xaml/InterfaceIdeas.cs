/*
 * Declares an asynchronous launch taking a URI string and returning a bool task.
 */
using System;
using System.Threading.Tasks;

namespace RalbeTo.Xaml
{
   public interface InterfaceIdeas
    {
        Task<bool> Launch(String stringUri);
    }
}
