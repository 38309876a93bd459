// Stand-in for Xuni.Forms.FlexGrid.FlexGrid (the vendor data grid): a Xamarin.Forms ListView whose
// rows come from ItemTemplate. It has no cell edit mode, so there is never an edit to cancel.
using Xamarin.Forms;

namespace Xuni.Forms.FlexGrid
{
    public class FlexGrid : ListView
    {
        // No cell is ever in edit mode here: nothing happens and false ("no edit was cancelled")
        // is returned.
        public bool CancelCellEdit()
        {
            return false;
        }
    }
}
