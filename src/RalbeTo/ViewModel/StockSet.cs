/*
 * Plain data row for a stock item with quantity, unit price, brand, in-use flag, validity window
 * and picture.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class StockSet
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

		/// <summary>
		/// The picture is held as raw bytes here, while StockSets and StockSetsummary hold a
		/// Xamarin.Forms ImageSource.
		/// </summary>
		public byte[] ItemPic { get; set; }
	}
}
