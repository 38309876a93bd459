/*
 * Enumerates sync scopes; only one value, TORVANEX, exists, with underlying value zero.
 */
namespace RalbeTo.ViewModel
{
  public  enum SyncScopes
    {
        
        TORVANEX
    }
}
