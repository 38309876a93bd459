/*
 * Treats two SelectedProducts as equal when their ProductId matches and hashes on ProductId, so
 * Distinct or a HashSet keeps one entry per product.
 */
using System.Collections.Generic;
using RalbeTo.ViewModel;

namespace RalbeTo.ViewModel
{
    public class ItemsComparer : IEqualityComparer<SelectedProducts>
    {
        public bool Equals(SelectedProducts x, SelectedProducts y)
        {
            return x.ProductId == y.ProductId;
        }

        public int GetHashCode(SelectedProducts obj)
        {
            return obj.ProductId.GetHashCode();
        }
    }
}
