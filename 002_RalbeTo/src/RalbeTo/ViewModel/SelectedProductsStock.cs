namespace RalbeTo.ViewModel
{
    /// <summary>
    /// An item picked on the stock check; ItemsComparer1 matches entries by ItemMastertId.
    /// </summary>
    public class SelectedProductsStock
    {
        public int ItemMastertId { get; set; }
    }
}
