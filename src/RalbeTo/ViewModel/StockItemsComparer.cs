/*
 * Treats two SelectedProductsStock entries as equal when their ItemMastertId matches, so Distinct
 * or hash sets keep one entry per item.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
public class StockItemsComparer : IEqualityComparer<SelectedProductsStock>
{
	public bool Equals(SelectedProductsStock x, SelectedProductsStock y)
	{
		return x.ItemMastertId == y.ItemMastertId;
	}

	/// <summary>
	/// The hash uses the same key as Equals, so equal items always share a hash code.
	/// </summary>
	public int GetHashCode(SelectedProductsStock obj)
	{
		return obj.ItemMastertId.GetHashCode();
	}
}
}
