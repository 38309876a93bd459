/*
 * Display row for a returned cheque, filled by SummaryViewModel.getChequeRtns; PostDate is already
 * formatted text, not a date.
 */
using System;
using System.Runtime.CompilerServices;

namespace RalbeTo.ViewModel
{
public class ChequeReturns
{
	public string ChequeNo { get; set; }

	public string Bank { get; set; }

	public string PostDate { get; set; }

	public string Type { get; set; }

	public double NetAmount { get; set; }

	public double Balance { get; set; }
}
}
