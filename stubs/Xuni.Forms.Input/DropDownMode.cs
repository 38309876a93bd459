// Stand-in for Xuni.Forms.Input.DropDownMode: where the combo box's list opens.
namespace Xuni.Forms.Input
{
    public enum DropDownMode
    {
        AboveOrBelow,
        BelowEdit
    }
}
