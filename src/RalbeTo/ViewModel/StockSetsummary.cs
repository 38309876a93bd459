/*
 * Same shape as StockSets, holding quantity, price, brand, in-use flag, validity window and an
 * ImageSource picture for a summary view.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class StockSetsummary
	{
		public double Qty { get; set; }

		public int itemid { get; set; }

		public int volume { get; set; }

		public string Brand { get; set; }

		public string itemname { get; set; }

		public double UnitPrice { get; set; }

		public bool? inUse { get; set; }

		public DateTime startDateTime { get; set; }

		public DateTime endDateTime { get; set; }

		public ImageSource ItemPic { get; set; }
	}
}
