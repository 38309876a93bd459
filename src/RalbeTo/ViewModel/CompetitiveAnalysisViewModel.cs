/*
 * Builds the competitor-analysis answer grid for the current customer and transaction date from
 * active BudgetGroup records. It then writes the answers back as CompetitiveAnalysis entries in
 * the shared Common.sOffline store. getCompetitiveAnalysisAns refills listCompetitiveAnalysis
 * first and pairs each group with any stored entry. manipulateData upserts those entries,
 * DeletemanipulatedData marks them inactive and deleteall removes them. Every lookup keys on
 * static Common values such as intCustomerId and strTransactionDate, so these must be set before
 * any call. The save paths leave their outcome in Common flags (isCompetitiveSaved, visitDetailNo,
 * chkCompetitorUpdated).
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Sqo.Transactions;
using Xamarin.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    class CompetitiveAnalysisViewModel
    {
        /// <summary>
        /// The same instance is reused: getCompetitiveAnalysis clears and refills it, so a caller
        /// holding a reference sees the new contents.
        /// </summary>
        public ObservableCollection<ListCompetitiveAnalysis> listCompetitiveAnalysis = new ObservableCollection<ListCompetitiveAnalysis>();
        /// <summary>
        /// Set to null after manipulateData and DeletemanipulatedData; getCompetitiveAnalysisAns
        /// creates a new collection when it finds null.
        /// </summary>
        public ObservableCollection<CompetitiveAnalysisAns> CompetitiveAnaylsisAns = new ObservableCollection<CompetitiveAnalysisAns>();
        /// <summary>
        /// Holds only the latest transaction; each writing method overwrites it with a new one
        /// before use.
        /// </summary>
        private ITransaction trans;

        public ObservableCollection<ListCompetitiveAnalysis> getCompetitiveAnalysis()
        {
            // Clearing first keeps repeated calls from adding the same groups twice.
            listCompetitiveAnalysis.Clear();

            // Only active budget groups become rows; each group's Id is later matched against
            // CompetitiveAnalysis.BrandId.
            var subgroll = (from c in Common.sOffline.Cast<BudgetGroup>()
                            where c.Active == true
                            select c);

            foreach (var subgrou in subgroll)
            {
                listCompetitiveAnalysis.Add(new ListCompetitiveAnalysis { Id = subgrou.Id, Name = subgrou.Description, Active = subgrou.Active });
            }
            return listCompetitiveAnalysis;
        }

        public ObservableCollection<CompetitiveAnalysisAns> getCompetitiveAnalysisAns()
        {
            // Refreshes listCompetitiveAnalysis, which the loop below reads.
            getCompetitiveAnalysis();

            if (CompetitiveAnaylsisAns != null)
            {
                CompetitiveAnaylsisAns.Clear();
            }
            else
            {
                CompetitiveAnaylsisAns = new ObservableCollection<CompetitiveAnalysisAns>();
            }

            var results = from b in listCompetitiveAnalysis.Cast<ListCompetitiveAnalysis>()
                          select b;
            var customer = Common.intCustomerId;

            foreach (var i in results)
            {
                // The transaction date string is converted and cut to its Date part, so a stored
                // TransDate matches only if it has no time of day. Rows come only from active
                // groups, so only active entries match, and entries deactivated by
                // DeletemanipulatedData show as blank rows.
                var a = (from ca in Common.sOffline.Cast<CompetitiveAnalysis>() where ca.CustomerId == customer && ca.BrandId == i.Id && ca.TransDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.Active == i.Active select ca).FirstOrDefault();
                

                var t = new CompetitiveAnalysisAns();
                t.CustomerId = Common.intCustomerId;
                t.BrandId = i.Id;
                t.BrandName = i.Name;
                // With no stored entry the row starts blank. For example, a group with a stored
                // retail price of 12.5 shows 12.5, while a group with no entry shows 0 and
                // Activity false.
                t.RetailPrice = a != null ? Convert.ToDouble(a.RetailPrice) : 0;
                t.WSPrice = a != null ? Convert.ToDouble(a.WholeSaleSPrice) : 0;
                t.Activity =  a != null ?  a.Activity : false;
                CompetitiveAnaylsisAns.Add(t);
            }
            return CompetitiveAnaylsisAns;
        }

        /// <summary>
        /// Upserts one CompetitiveAnalysis per answer row, keyed by customer, brand and transaction
        /// date. All rows share one transaction, so any exception rolls back the whole batch and is
        /// thrown on to the caller.
        /// </summary>
        public void manipulateData(ObservableCollection<CompetitiveAnalysisAns> CompetitorAnlyAns)
        {
            trans = Common.sOffline.BeginTransaction();

            try
            {
                foreach (var soc in CompetitorAnlyAns)
                {
                    var a = (from ca in (Common.sOffline.Cast<CompetitiveAnalysis>()) where ca.CustomerId == soc.CustomerId && ca.BrandId == soc.BrandId && ca.TransDate == Convert.ToDateTime(Common.strTransactionDate).Date select ca).FirstOrDefault();

                    // This query and the unplanned-visit one below do not depend on the current
                    // row, so every iteration gets the same visit records.
                    var b = (from ca in (Common.sOffline.Cast<GroupVisitDetail>()) where ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId select ca).FirstOrDefault();
                    var c = (from ca in (Common.sOffline.Cast<UnplannedVisitDetail>()) where ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId select ca).FirstOrDefault();

                    if (b != null)
                    {
                        // A planned visit with no reason (0 or null) counts as made, and its
                        // number is written onto each saved entry.
                        if (b.ReasonId == 0 || b.ReasonId == null)
                        {
                            Common.isCompetitiveSaved = true;
                            Common.visitDetailNo = b.VisitDetailNo;
                        }
                    }

                    // The unplanned visit is checked second, so when both visits exist its number
                    // wins.
                    if (c != null)
                    {
                        Common.isCompetitiveSaved = true;
                        Common.visitDetailNo = c.UnplannedVisitDetailNo;
                    }

                    // An existing entry is overwritten in place and set Active again, which
                    // restores one deactivated earlier.
                    if (a != null)
                    {
                        a.RetailPrice = Convert.ToDecimal(soc.RetailPrice);
                        a.WholeSaleSPrice = Convert.ToDecimal(soc.WSPrice);
                        a.Activity = soc.Activity;
                        a.UserId = Common.UserId;
                        a.Syncable = true;
                        a.Active = true;
                        a.TransDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                               
                        a.StartDateTime = soc.startDateTime;
                        a.EndDateTime = soc.endDateTime;
                                                
                        a.VisitDetailNo = Common.visitDetailNo;
                        Common.sOffline.StoreObject(a, trans);
                        // Because this is set per row, it ends up reflecting only the last row:
                        // true if that row updated, false if it inserted.
                        Common.chkCompetitorUpdated = true;
                    }
                    else
                    {
                        a = new CompetitiveAnalysis();
                        a.CustomerId = Common.intCustomerId;
                        a.BrandId = soc.BrandId;
                        a.RetailPrice = Convert.ToDecimal(soc.RetailPrice);
                        a.WholeSaleSPrice = Convert.ToDecimal(soc.WSPrice);
                        a.Activity = soc.Activity;
                        a.UserId = Common.UserId;
                        a.Syncable = true;
                        a.Active = true;
                        a.TransDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                                
                        a.StartDateTime = soc.startDateTime;
                        a.EndDateTime = soc.endDateTime;
                                                
                        a.VisitDetailNo = Common.visitDetailNo;
                        // ZENVAROAccId is set only on new entries; updated entries keep their stored
                        // account.
                        a.ZENVAROAccId = Common.ZENVAROAccId;
                        Common.sOffline.StoreObject(a, trans);
                        Common.chkCompetitorUpdated = false;
                    }
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            // Reached only after a commit, since the catch rethrows; the null makes
            // getCompetitiveAnalysisAns build a fresh collection.
            CompetitiveAnaylsisAns = null;
        }

        /// <summary>
        /// Soft-deletes each matching entry: it is kept but set inactive and timestamped now, which
        /// hides it from getCompetitiveAnalysisAns. Rows with no stored entry are skipped. Unlike
        /// manipulateData, an exception is rolled back and not passed to the caller.
        /// </summary>
        public void DeletemanipulatedData(ObservableCollection<CompetitiveAnalysisAns> CompetitorAnlyAns)
        {
            trans = Common.sOffline.BeginTransaction();

            try
            {
                foreach (var soc in CompetitorAnlyAns)
                {
                    var a = (from ca in (Common.sOffline.Cast<CompetitiveAnalysis>()) where ca.CustomerId == soc.CustomerId && ca.BrandId == soc.BrandId && ca.TransDate == Convert.ToDateTime(Common.strTransactionDate).Date select ca).FirstOrDefault();

                    var b = (from ca in (Common.sOffline.Cast<GroupVisitDetail>()) where ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId select ca).FirstOrDefault();
                    var c = (from ca in (Common.sOffline.Cast<UnplannedVisitDetail>()) where ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId select ca).FirstOrDefault();

                    if (b != null)
                    {
                        if (b.ReasonId == 0 || b.ReasonId == null)
                        {
                            Common.isCompetitiveSaved = true;
                            Common.visitDetailNo = b.VisitDetailNo;
                        }
                    }

                    if (c != null)
                    {
                        Common.isCompetitiveSaved = true;
                        Common.visitDetailNo = c.UnplannedVisitDetailNo;
                    }

                    if (a != null)
                    {
                        a.RetailPrice = Convert.ToDecimal(soc.RetailPrice);
                        a.WholeSaleSPrice = Convert.ToDecimal(soc.WSPrice);
                        a.Activity = soc.Activity;
                        a.UserId = Common.UserId;
                        a.Syncable = true;
                        a.Active = false;
                        a.TransDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                                
                        a.StartDateTime = DateTime.Now;
                        a.EndDateTime = DateTime.Now;
                                                
                        a.VisitDetailNo = Common.visitDetailNo;
                        Common.sOffline.StoreObject(a, trans);
                        Common.chkCompetitorUpdated = true;
                    }
                   
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }
            // Runs after both commit and rollback.
            CompetitiveAnaylsisAns = null;
        }

        /// <summary>
        /// Deletes entries by calling DeleteObjectBy with the three names in s, instead of
        /// soft-deleting. Rows whose CustomerId is "0" are skipped, and a null list does nothing.
        /// </summary>
        public void deleteall(ObservableCollection<CompetitiveAnalysisAns> deletelist)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
           
                if (deletelist != null)
                {
                    CompetitiveAnalysis a;
                    foreach (var soc in deletelist)
                    {
                        a = new CompetitiveAnalysis();
                        string[] s = { "_BrandId", "_CustomerId", "_TransDate" };
                        if (soc.CustomerId != "0")
                        {
                            // Only the entry on the current transaction date is deleted; rows with
                            // no such entry are skipped.
                            a = (from cs in (Common.sOffline.Cast<CompetitiveAnalysis>()) where cs.BrandId == soc.BrandId && cs.CustomerId == soc.CustomerId && cs.TransDate == Convert.ToDateTime(Common.strTransactionDate).Date select cs).FirstOrDefault();
                            if (a != null)
                                Common.sOffline.DeleteObjectBy(a, s);
                        }
                    }
                    a = null;
                    deletelist = null;
                }
            }
            catch
            {
                trans.Rollback();
            }
        }

        /// <summary>
        /// Marks every planned visit for the current user, account, customer and transaction date
        /// as competitor-analysis done, in one transaction. Errors are rolled back and not
        /// rethrown.
        /// </summary>
        public void updateVisitDetailAfterCompetitiveAnalysis()
        {

            trans = Common.sOffline.BeginTransaction();

            try
            {
                // LoadAll brings in every GroupVisitDetail and filters in memory, comparing the
                // Date parts of both dates.
                var visitDetailList = Common.sOffline.LoadAll<GroupVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId &&  c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();


                foreach (GroupVisitDetail visitDetail in visitDetailList)
                {
                    visitDetail.IsCompetitiveDone = true;
                    Common.sOffline.StoreObject(visitDetail, trans);
                }

                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }

        }

        /// <summary>
        /// Same as the planned-visit update, but for UnplannedVisitDetail records matched by
        /// UnplannedOTNo.
        /// </summary>
        public void updateUnplannedVisitDetailAfterCompetitiveAnalysis()
        {

            trans = Common.sOffline.BeginTransaction();

            try
            {
                var visitDetailList = Common.sOffline.LoadAll<UnplannedVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();


                foreach (UnplannedVisitDetail visitDetail in visitDetailList)
                {
                    visitDetail.IsCompetitiveDone = true;
                    Common.sOffline.StoreObject(visitDetail, trans);
                }

                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }

        }
     

        /// <summary>
        /// Counts the current customer's entries on the transaction date whatever their Active
        /// state. Inactive entries left by DeletemanipulatedData still count, so a non-zero result
        /// does not mean visible answers exist.
        /// </summary>
        public int checkEvalToday()
        {
            var empResult = ((from ca in Common.sOffline.Cast<CompetitiveAnalysis>() where Convert.ToDateTime(ca.TransDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.CustomerId == Common.intCustomerId select ca).ToList()).Count;
            return empResult;
        }

    }
    /// <summary>
    /// One row per active BudgetGroup: Id and Name come from the group's Id and Description.
    /// getCompetitiveAnalysis sets neither the prices nor Activity.
    /// </summary>
    public class ListCompetitiveAnalysis
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double RetailPrice { get; set; }
        public double WSPrice { get; set; }
        public bool Activity { get; set; }
        public bool? Active { get; set; }
    }

    /// <summary>
    /// Answer row passed to the save methods. CustomerId is a string, and deleteall skips rows
    /// where it equals "0". Only manipulateData copies startDateTime and endDateTime to the stored
    /// entry.
    /// </summary>
    public class CompetitiveAnalysisAns
    {
        public int BrandId { get; set; }
        public string BrandName { get; set; }
        public string CustomerId { get; set; }
        public double RetailPrice { get; set; }
        public double WSPrice { get; set; }
        public bool? Activity { get; set; }
        public DateTime startDateTime { get; set; }
        public DateTime endDateTime { get; set; }
    }
}
