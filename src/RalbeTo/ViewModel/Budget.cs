/*
 * Holds a budget entry's description, code, picture bytes and active flag, with no behavior.
 */
namespace RalbeTo.ViewModel
{
   public class Budget
    {
       public string Description { get; set; }
       public string Code { get; set; }
       public byte[] Picture { get; set; }
       public bool Active { get; set; }
    }
}
