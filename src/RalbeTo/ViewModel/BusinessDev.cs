/*
 * Carries one customer remark row, which SummaryViewModel.getCustomerRemark fills from
 * BusinessDevelopment records.
 */
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
	public class BusinessDev
	{
		public string CustomerId { get; set; }

		public string Remark { get; set; }

		public string OtherText { get; set; }
	}
}
