/*
 * Plain data row for an item's id, name, requested quantity and available stock, all counts held
 * as integers.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class InvoiceStockSetUp
	{
		public int itemid { get; set; }

		public int Qty { get; set; }

		public int availablestock { get; set; }

		public string itemname { get; set; }
	}
}
