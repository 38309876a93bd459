/*
 * Row for one loyalty programme and brand, where Balance is target minus achievement floored at
 * zero; getprogramlist1 also sets Month and Year, while getprogramlist leaves them null.
 */
using System;
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
public class LoyaltyProgramList
{
	public Uri Imageurl { get; set; }

	public string Programme { get; set; }

	public string Brand { get; set; }

	public decimal Achievement { get; set; }

	public decimal Target { get; set; }

	public decimal Incentive { get; set; }

	public decimal Balance { get; set; }

	public string Year { get; set; }

	public string Month { get; set; }
}
}
