/*
 * Plain data row pairing a customer and item with average and potential quantities, a visit date,
 * in-use flag, volume and picture.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
	public class CurrentSale
	{
		public int customerId { get; set; }

		public int itemId { get; set; }

		public string itemName { get; set; }

		public double avgQty { get; set; }

		public DateTime visitDate { get; set; }

		public string OTName { get; set; }

		public double potentialQty { get; set; }

		/// <summary>
		/// Being nullable, inUse can hold "no answer" as well as true or false.
		/// </summary>
		public bool? inUse { get; set; }

		public int volume { get; set; }

		public ImageSource ItemPic { get; set; }
	}
}
