/*
 * Plain data row for an item's current and potential quantity, brand, in-use flag, start and end
 * dates, and picture.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class CreditEval
	{
		public int itemId { get; set; }

		public double currentQty { get; set; }

		public double potentialQty { get; set; }

		public string brand { get; set; }

		public bool? inUse { get; set; }

		public DateTime startDate { get; set; }

		public DateTime endDate { get; set; }

		/// <summary>
		/// Brand and brand are two separate properties, because C# names are case-sensitive, so
		/// setting one leaves the other unchanged.
		/// </summary>
		public string Brand { get; set; }

		public string itemname { get; set; }

		public ImageSource ItemPic { get; set; }

		public int volume { get; set; }
	}
}
