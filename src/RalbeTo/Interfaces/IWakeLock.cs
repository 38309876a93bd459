/*
 * Declares a single parameterless void operation for platform-specific code to implement.
 */
namespace RalbeTo.Interfaces
{
  public  interface IWakeLock
    {
     void wakelocki();
    }
}
