namespace RalbeTo.ViewModel
{
    /// <summary>
    /// An item picked on the stock check; StockItemsComparer matches entries by ItemMastertId.
    /// </summary>
    public class SelectedProductsStock
    {
        public int ItemMastertId { get; set; }
    }
}
