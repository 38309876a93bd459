namespace RalbeTo.ViewModel
{
    /// <summary>
    /// A product picked on the outlet form; ItemsComparer matches entries by ProductId.
    /// </summary>
    public class SelectedProducts
    {
        public int ProductId { get; set; }
    }
}
