/*
 * Same shape as StockSet, except that the picture is a Xamarin.Forms ImageSource that can be bound
 * directly in the UI.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class StockSets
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
