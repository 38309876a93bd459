/*
 * Row for one unpaid invoice, which getoutstandinginvoices adds when the balance is positive and
 * the invoice is not settled.
 */
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
public class InvoiceOutstanding
{
	public string Invoice { get; set; }

	public decimal Balance { get; set; }

	public decimal NetAmount { get; set; }
}
}
