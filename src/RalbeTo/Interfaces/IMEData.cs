/*
 * Plain data holder for an account id, sync URL, transaction date, company name and name.
 */
using System;
namespace RalbeTo.Interfaces
{
	public class IMEData
	{
		public int SalesrepaccId{ get; set;}
		public string SyncURL{ get; set; }
		public DateTime TransDate { get; set; }
		public string CompanyName { get; set; }
		public string Name { get; set; }

	}
}
