/*
 * One line item of a customer's last invoice, filled per item by SummaryViewModel.getlastInvoice.
 */
using System;

namespace RalbeTo.ViewModel
{
	public class LastInvoice
	{
		public string InvoiceNo { get; set; }

		public int ItemMasterId { get; set; }

		public string ItemName { get; set; }

		public decimal Qty { get; set; }

		public decimal Total { get; set; }

		public DateTime InvoiceDate { get; set; }
	}
}
