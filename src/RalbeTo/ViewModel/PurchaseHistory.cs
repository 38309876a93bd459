/*
 * Row of an item name with two sale figures; getitems stores the suggested quantity in
 * LastMonthSale.
 */
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
public class PurchaseHistory
{
	public string ItemName { get; set; }

	public decimal LastMonthSale { get; set; }

	public decimal CurrentMonthSales { get; set; }
}
}
