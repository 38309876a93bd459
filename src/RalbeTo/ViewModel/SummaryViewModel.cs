/*
 * Builds the customer summary lists from the offline cache Common.sOffline, filtering each query
 * by the current customer in Common.intCustomerId and, for most queries, by the transaction date
 * in Common.strTransactionDate. Each method fills one public ObservableCollection, so a bound view
 * sees rows as they are added. getitems, getoutstandinginvoices, getprogramlist, getprogramlist1
 * and getChequeRtns only append, so calling one of them twice duplicates its rows;
 * getCustomerRemark and getlastInvoice clear their list first. Every method reads shared state in
 * Common, which must already hold the customer, user and date before any call.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;

namespace RalbeTo.ViewModel
{
internal class SummaryViewModel
{
	public ObservableCollection<ChequeReturns> getcheques = new ObservableCollection<ChequeReturns>();
	public ObservableCollection<PurchaseHistory> getPurchase = new ObservableCollection<PurchaseHistory>();
	public ObservableCollection<InvoiceOutstanding> getInvoices = new ObservableCollection<InvoiceOutstanding>();
	/// <summary>
	/// getLoyalties receives current-period programme results from getprogramlist, and
	/// getLoyalties1 receives history results from getprogramlist1.
	/// </summary>
	public ObservableCollection<LoyaltyProgramList> getLoyalties = new ObservableCollection<LoyaltyProgramList>();
	public ObservableCollection<LoyaltyProgramList> getLoyalties1 = new ObservableCollection<LoyaltyProgramList>();
	public ObservableCollection<LoyaltyProgramList> getLoyalties2 = new ObservableCollection<LoyaltyProgramList>();
	public ObservableCollection<LoyaltyProgramList> getLoyalties3 = new ObservableCollection<LoyaltyProgramList>();
	public ObservableCollection<BusinessDev> listBusinessDev = new ObservableCollection<BusinessDev>();
	public ObservableCollection<LastInvoice> listLastInvoice = new ObservableCollection<LastInvoice>();

	/// <summary>
	/// Adds one PurchaseHistory per suggested-order line for the customer on the transaction date,
	/// skipping lines with no suggested quantity.
	/// </summary>
	public void getitems()
	{
		var refVisitdate = Convert.ToDateTime(DateTime.Now.Month + "/01/" + DateTime.Now.Year);
		var customer = Common.intCustomerId;
		var stid = Common.ZENVAROAccId;
		// Both dates are parsed with Convert.ToDateTime and compared by .Date, so time of day is
		// ignored; a date string that cannot be parsed throws FormatException.
		var qData =
			from i in Common.sOffline.Cast<TORVANEX.SuggestedOrder>()
			where i.ERPCusCode == customer
			where Convert.ToDateTime(i.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
			where i.SuggestedQty != null
			select i;
		int count = qData.Count();
		foreach (TORVANEX.SuggestedOrder item1 in qData)
		{
			var eachproduct = new PurchaseHistory();
			eachproduct.ItemName = item1.ItemName;
			// The suggested quantity goes into LastMonthSale; null quantities were already
			// filtered out by the query.
			eachproduct.LastMonthSale = Convert.ToDecimal(item1.SuggestedQty);
			getPurchase.Add(eachproduct);
		}
	}

	/// <summary>
	/// Returns the credit limit and credit usage as N2-formatted strings through the out
	/// parameters, and appends unpaid invoices to getInvoices.
	/// </summary>
	public void getoutstandinginvoices(out string creditlimit, out string creditusage)
	{
		var customer = Common.intCustomerId;
		var VisitDate = DateTime.Now.Date;

		// The credit limit comes from the first invoice header of the day for this customer; when
		// no header matches, FirstOrDefault yields null and the limit becomes 0.00.
		decimal? creditL = (from inv in Common.sOffline.Cast<TORVANEX.InvoiceHeader>()
							where inv.ERPCusCode == customer
							where (Convert.ToDateTime(inv.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
							select inv.CusCredLimit).FirstOrDefault();

		if (creditL != null)
		{
			// {0:N2} gives two decimals with group separators in the current culture, so 15000
			// becomes 15,000.00 under an English culture.
			creditlimit = string.Format("{0:N2}", creditL);
		}
		else
		{
			creditlimit = "0.00";
		}

		// This query excludes deleted headers, which the credit-limit query above does not.
		var qData =
			(from inv in Common.sOffline.Cast<TORVANEX.InvoiceHeader>()
			 where inv.ERPCusCode == customer
			 where inv.Deleted == false
			 where (Convert.ToDateTime(inv.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
			 select inv).Distinct();


		// Stays zero when no Outstanding row matches, so the usage then prints as 0.00.
		decimal creditusageInt = new decimal();

		// Here VisitDate is compared directly with a date that has no time part, so a stored time
		// of day prevents a match.
		TORVANEX.Outstanding creditUsage = (from ou in Common.sOffline.Cast<TORVANEX.Outstanding>()
								   where ou.ERPCusCode == customer
								   where (ou.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date)
								   select ou).FirstOrDefault();

		if (creditUsage != null)
		{
			creditusageInt = creditUsage.CreditUsage;
		}

		foreach (TORVANEX.InvoiceHeader invoice in qData)
		{
			// Only invoices with a positive balance that are not settled are listed: a balance of
			// 250 with Settle false is added, while a balance of 0 is not.
			if (invoice.BalanceAmount > 0 && invoice.Settle == false)
			{
				getInvoices.Add(new InvoiceOutstanding()
				{
					Invoice = invoice.InvoiceNo,
					Balance = invoice.BalanceAmount,
					NetAmount = invoice.NetAmount
				});
			}
		}

		// ToString("N2") follows the current culture, like the limit formatting above.
		creditusage = creditusageInt.ToString("N2");

	}

	/// <summary>
	/// Appends one LoyaltyProgramList per loyalty result for the customer on the transaction date,
	/// looking up the programme name and the brand for each result.
	/// </summary>
	public void getprogramlist()
	{
		var customer = Common.intCustomerId;
		string[] pictures = { "/IMG/1.png", "/IMG/2.png", "/IMG/4.png", "/IMG/10.png", "/IMG/5.png", "/IMG/6.png", "/IMG/7.png", "/IMG/8.png" };
		string[] ids = { "1", "3", "4", "5", "6", "7", "8", "9" };

		var VisitDate = DateTime.Now.Date;
		var qData =
			from lprp in Common.sOffline.Cast<TORVANEX.LoyaltyProgramResultForRep>()
			where lprp.ERPCusCode == customer
			where (lprp.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date)
			select lprp;

		if (qData != null)
		{
			foreach (TORVANEX.LoyaltyProgramResultForRep item in qData)
			{
				// The programme name is null when no LoyaltyProgram has this id, and the row is
				// still added.
				string programme = (from lp in Common.sOffline.Cast<TORVANEX.LoyaltyProgram>()
									where lp.Id == item.LoyaltyProgramId
									select lp.Name).FirstOrDefault();


				TORVANEX.BudgetGroup brand = (from bg in Common.sOffline.Cast<TORVANEX.BudgetGroup>()
											 where bg.Id == item.BudgetGroupId
											 select bg).FirstOrDefault();

				// A result whose budget group is not found is skipped, since the brand description
				// comes from that group.
				if (brand != null)
				{
					decimal balance = new decimal();

					// Balance is what remains of the target, floored at zero: a target of 100 with
					// an achievement of 80 gives 20, and an achievement of 120 gives 0.
					balance = Convert.ToDecimal(item.Target) - Convert.ToDecimal(item.Achivement);

					if (balance < 0)
					{
						balance = 0;
					}
					else
					{
						balance = balance;
					}
					getLoyalties.Add(new LoyaltyProgramList()
					{
						Programme = programme,
						Brand = brand.Description,
						Achievement = Convert.ToDecimal(item.Achivement),
						Incentive = Convert.ToDecimal(item.Incentive),
						Target = Convert.ToDecimal(item.Target),
						Balance = balance
					});
				}
			}
		}
	}
	/// <summary>
	/// Works like getprogramlist but reads history results into getLoyalties1, adding the month
	/// name and year and leaving Incentive at zero.
	/// </summary>
	public void getprogramlist1()
	{
		var customer = Common.intCustomerId;
		string[] pictures = { "/IMG/1.png", "/IMG/2.png", "/IMG/4.png", "/IMG/10.png", "/IMG/5.png", "/IMG/6.png", "/IMG/7.png", "/IMG/8.png" };
		string[] ids = { "1", "3", "4", "5", "6", "7", "8", "9" };

		var VisitDate = DateTime.Now.Date;
		var qData =
			from lprp in Common.sOffline.Cast<TORVANEX.LoyaltyProgramResultForRepHistory>()
			where lprp.ERPCusCode == customer
			where (lprp.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date)
			select lprp;

		if (qData != null)
		{
			foreach (TORVANEX.LoyaltyProgramResultForRepHistory item in qData)
			{
				string strProgram = (from lp in Common.sOffline.Cast<TORVANEX.LoyaltyProgram>()
									 where lp.Id == item.LoyaltyProgramId
									 select lp.Name).FirstOrDefault();


				TORVANEX.BudgetGroup strBrand = (from bg in Common.sOffline.Cast<TORVANEX.BudgetGroup>()
												where bg.Id == item.BudgetGroupId
												select bg).FirstOrDefault();


				if (strBrand != null)
				{
					decimal balance = new decimal();

					balance = Convert.ToDecimal(item.Target) - Convert.ToDecimal(item.Achivement);

					if (balance < 0)
					{
						balance = 0;
					}
					else
					{
						balance = balance;
					}
					// GetMonthName turns the month number into the current culture's month name,
					// so 3 gives March in English; a number outside 1 to 13 throws
					// ArgumentOutOfRangeException.
					getLoyalties1.Add(new LoyaltyProgramList()
					{
						Programme = strProgram,
						Brand = strBrand.Description,
						Achievement = Convert.ToDecimal(item.Achivement),
						Month = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(item.Month)),
						Year = item.Year,
						Target = Convert.ToDecimal(item.Target),
						Balance = balance
					});
				}
			}
		}
	}

	/// <summary>
	/// Appends to getcheques each cheque collection for the customer on the transaction date that
	/// is flagged as returned or as a cancelled return.
	/// </summary>
	public void getChequeRtns()
	{
		var customer = Common.intCustomerId;

		var chqCollctn =
			(from cc in Common.sOffline.Cast<TORVANEX.ChequeCollection>()
			 where cc.ERPCusCode == customer
				   && (cc.ChequeReturn == true || cc.CancelChequeReturn == true)
				   && (cc.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date)
			 select cc);
		foreach (TORVANEX.ChequeCollection item in chqCollctn)
		{
			string strBank = (from bnk in Common.sOffline.Cast<TORVANEX.Bank>()
							  where bnk.Id == item.BankId
							  select bnk.Name).FirstOrDefault();

			string strType = (from chq in Common.sOffline.Cast<TORVANEX.ChequeType>()
							  where chq.Id == item.ChequeTypeId
							  select chq.Name).FirstOrDefault();

			// A cheque is left out when its bank or cheque type name is not found, or when no
			// balance remains on it.
			if (strBank != null && strType != null)
			{
				if (item.BalanceAmount > 0)
				{
					// Amounts are converted to double for display; PostDate is written as
					// two-digit day, two-digit month and four-digit year separated by hyphens, and
					// a null post date gives an empty string.
					getcheques.Add(new ChequeReturns
					{
						ChequeNo = item.ChequeNo,
						Bank = strBank,
						Balance = Convert.ToDouble(item.BalanceAmount),
						NetAmount = Convert.ToDouble(item.Amount),
						PostDate = String.Format("{0:dd-MM-yyyy}", item.PostDatedDate),
						Type = strType
					});
				}
			}
		}
	}

	/// <summary>
	/// Returns true when any stock check exists for the customer today. Unlike the other queries,
	/// it uses the device date from DateTime.Now rather than the transaction date, and it compares
	/// StockCheckDate exactly, so a stored time part prevents a match.
	/// </summary>
	public bool redirection()
	{
		var customer = Common.intCustomerId;
		var VisitDate = DateTime.Now.Date;
		var qData =
			(from i in Common.sOffline.Cast<TORVANEX.StockCheck>()
			 where i.CustomerId == customer
			 where i.StockCheckDate == VisitDate
			 select i).Count();
		if (qData > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Rebuilds listBusinessDev from the customer's non-deleted business development remarks, with
	/// no date filter, and returns the same collection instance.
	/// </summary>
	public ObservableCollection<BusinessDev> getCustomerRemark()
	{
		// Clearing first keeps repeated calls from duplicating rows, while a view bound to this
		// collection keeps its reference.
		listBusinessDev.Clear();
		var remData = from r in Common.sOffline.Cast<TORVANEX.BusinessDevelopment>()
					  where r.CustomerId == Common.intCustomerId
					  where r.Deleted == false
					  select r;
		foreach (TORVANEX.BusinessDevelopment item in remData)
		{
			listBusinessDev.Add(new BusinessDev()
			{
				CustomerId = item.CustomerId,
				Remark = item.Remark,
				OtherText = item.Other1
			});
		}

		return listBusinessDev;
	}

	/// <summary>
	/// Returns the N2-formatted Total of the first loyalty total row that matches the customer, the
	/// user and the transaction date, or an empty string when none matches.
	/// </summary>
	public string getLoyaltyTotal()
	{
		var strCustomer = Common.intCustomerId;
		var strUserId = Common.UserId;
		var lpTotal = (from i in Common.sOffline.Cast<TORVANEX.CustomerWiseLoyaltyTotal>()
					   where i.OTNo == strCustomer
					   where i.UserId == strUserId
					   where (i.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date)
					   select i);
		if (lpTotal != null)
		{
			// The loop returns on its first item, so any later matching rows are ignored.
			foreach (TORVANEX.CustomerWiseLoyaltyTotal item in lpTotal)
			{
				decimal total = Convert.ToDecimal((item.Total));
				return total.ToString("N2");
			}
		}
		return "";
	}

	/// <summary>
	/// Replaces the contents of listLastInvoice with the line items of the customer's last invoice
	/// cached for this user on the transaction date, and returns that same list.
	/// </summary>
	public ObservableCollection<LastInvoice> getlastInvoice()
	{
		listLastInvoice.Clear();
		var customer = Common.intCustomerId;
		var VisitDate = DateTime.Now.Date;
		var lblast = from inv in Common.sOffline.Cast<TORVANEX.CustomerWiseLastInvoice>()
					 where inv.ERPCusCode == customer
					 where (Convert.ToDateTime(inv.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
					 where inv.UserId == Common.UserId
					 select inv;
		foreach (TORVANEX.CustomerWiseLastInvoice item in lblast)
		{
			// Qty and Total are converted to decimal, and InvoiceDate is copied unchanged.
			listLastInvoice.Add(new LastInvoice()
			{
				InvoiceNo = item.InvoiceNo,
				ItemMasterId = item.ItemMasterId,
				ItemName = item.ItemName,
				Qty = Convert.ToDecimal(item.Qty),
				Total = Convert.ToDecimal(item.Total),
				InvoiceDate = item.InvoiceDate
			});
		}
		return listLastInvoice;
	}
}
}
