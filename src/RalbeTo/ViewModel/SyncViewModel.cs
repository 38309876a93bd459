/*
 * Keeps the local Siaqodb data in step with sync work: it records and reads per-account sync
 * status, logs sync runs, flags confirmed outlets, and purges transaction records dated before the
 * current transaction date. Every method except DeleteTransData goes through the shared handle
 * Common.sOffline, which the constructor replaces. The writes, other than updateSyncHistoryNo, run
 * in a transaction that is committed on success and rolled back when a step throws.
 * DeleteTransData opens its own connection, deletes table by table with each table in its own try
 * block, and closes that connection itself. The history number passed to insertSyncHistory1 is
 * advanced separately by updateSyncHistoryNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Sqo;
using Sqo.Transactions;
using Sqo.Exceptions;
using Sqo.Metadata;
using Xamarin.Forms;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// Has no bindable properties; the fields below are working values for its own methods rather
    /// than state exposed to a view.
    /// </summary>
    internal class SyncViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Cutoff parsed from Common.strTransactionDate at the start of DeleteTransData; most of
        /// that method's tables lose the records dated strictly before it.
        /// </summary>
        private DateTime Date;
        /// <summary>
        /// Shared by UpdateSyncSchedule, MarkasDirty and insertSyncHistory1. Each of them assigns a
        /// new transaction here before storing anything, so after a call the field refers to that
        /// call's transaction.
        /// </summary>
        ITransaction transaction;
        /// <summary>
        /// Used only by updateSyncScheduleTwo, so its transaction is kept apart from the shared
        /// field above.
        /// </summary>
        ITransaction transactionTwo;
        /// <summary>
        /// Reassigned from the same string as Date in several DeleteTransData blocks, so it always
        /// carries the same cutoff as Date once set.
        /// </summary>
        private DateTime Date1;
        /// <summary>
        /// Transaction date minus 30 days; the cutoff for the BusinessDevelopment purge only.
        /// </summary>
        private DateTime Date2;
        public SyncViewModel()
        {
            // Replaces the process-wide handle that every other method except DeleteTransData
            // uses, so constructing an instance rebinds Common.sOffline to the TORVANEX sync
            // scope.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }
        /// <summary>
        /// Update RouteSynchSchdule Table depending on Sync Status
        /// Sync Status -1 -Complete
        ///              0 -Incomplete
        /// </summary>
        /// <param name="ZENVAROAccId">ZENVARO Account ID</param>
        /// <param name="InitialSync">Sync Status -1 -Complete/0 -Incomplete</param>
        public void UpdateSyncSchedule(int ZENVAROAccId, byte InitialSync)
        {
            try
            {
                // The update runs inside a transaction so that a failed store can be undone in the
                // catch block below.
                this.transaction = (ITransaction)Common.sOffline.BeginTransaction();
                // Matches on both the account and the current Common.UserId. If several rows
                // match, only the first one returned is changed.
                RouteSyncSchedule sync = Common.sOffline.Cast<RouteSyncSchedule>().Where(Sync => Sync.ZENVAROAccId == ZENVAROAccId && Sync.UserId == Common.UserId).FirstOrDefault();
                if (sync != null)
                {
                    sync.InitSych = InitialSync;
                    Common.sOffline.StoreObject((object)sync, this.transaction);
                    this.transaction.Commit();
                    sync = (RouteSyncSchedule)null;
                }
            }
            catch
            {
                // Undoes the pending store, so the row keeps its previous InitSych value when
                // anything in the try block throws.
                this.transaction.Rollback();
            }
        }
        /// <summary>
        /// Sets DisplayGroup to the given status on every DisplayTypeByGroup whose DisplayTypeId
        /// equals the id passed in, and commits all of them together.
        /// </summary>
        public void updateSyncScheduleTwo(int ZENVAROAccId, string status)
        {


            // Begun outside the try block, so an exception from BeginTransaction itself reaches
            // the caller instead of the rollback below.
            this.transactionTwo = (ITransaction)Common.sOffline.BeginTransaction();

            try
            {
                // LoadAll reads every DisplayTypeByGroup and the filter runs in memory; ToList
                // fixes the set of matching rows before any of them is stored. When nothing
                // matches, the loop is skipped and an empty transaction is committed.
                foreach (DisplayTypeByGroup sync in Common.sOffline.LoadAll<DisplayTypeByGroup>().Where(c => c.DisplayTypeId == ZENVAROAccId).ToList())
                {



                    sync.DisplayGroup = status;
                    Common.sOffline.StoreObject((object)sync, this.transactionTwo);
                }
                // One commit for the whole loop: either every matching row gets the new status or,
                // after the rollback, none does.
                this.transactionTwo.Commit();
            }
            catch
            {
                this.transactionTwo.Rollback();
            }
        }
        /// <summary>
        /// Check the current sync status
        /// Sync Status -1 -Complete
        ///              0 -Incomplete
        /// </summary>
        /// <param name="ZENVAROAcId">ZENVAROAccId</param>
        /// <returns>Sync Status -1 -Complete/0 -Incomplete</returns>
        public byte GetSyncDetails(int ZENVAROAcId)
        {
            // Unlike UpdateSyncSchedule, this filter does not include UserId, so the first row for
            // the account is read whichever user it belongs to.
            var syncdet = Common.sOffline.Cast<RouteSyncSchedule>().Where(rss => rss.ZENVAROAccId == ZENVAROAcId).FirstOrDefault();
            if (syncdet != null)
            {
                return syncdet.InitSych;
            }
            else
            {
                // 2 lies outside the two status values this method otherwise returns, so callers
                // can tell that no schedule row exists for the account.
                return 2;
            }
        }
        public string GetSyncDetailsTwo(int ZENVAROAcId)
        {
            // Reads only the first DisplayTypeByGroup with this id; updateSyncScheduleTwo gives
            // every matching row the same DisplayGroup, so after that call any match yields the
            // same value.
            var syncdett = Common.sOffline.Cast<DisplayTypeByGroup>().Where(rss => rss.DisplayTypeId == ZENVAROAcId).FirstOrDefault();
            if (syncdett != null)
            {
                return syncdett.DisplayGroup;
            }
            else
            {
                // Returned when no row matches, so callers can compare against this exact string
                // to detect the missing case.
                return "Empt";
            }
        }
        /// <summary>
        /// Delete Transaction Data
        /// </summary>
        /// <param name="UserId">User ID</param>
        public void DeleteTransData(string UserId)
        {
            // A separate connection from Common.sOffline; the method closes it on both the normal
            // path and the outer failure path.
            Siaqodb currentConn = SyncFactory.OpenSiaqodbOnly();
            try
            {

                // A string that cannot be parsed throws here and goes straight to the outer catch,
                // so no table is touched. A null string gives DateTime.MinValue, and no record can
                // be strictly earlier than that, so the Date-based blocks delete nothing.
                Date = Convert.ToDateTime(Common.strTransactionDate);
                try
                {

                    // Pattern for every block below: the query yields records dated strictly
                    // before the cutoff, and DeleteObjectBy removes the stored object whose listed
                    // fields equal those of the yielded record. With cutoff D, a record dated D
                    // stays and one dated a day earlier goes. Each table has its own try, so a
                    // failure is reported under its label and the next table is still purged.
                    foreach (OutletInfo outInfo in currentConn.Cast<OutletInfo>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outInfo, new string[] { "_OTNo" });
                    }

                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Outlets");
                }

                try
                {
                    // Temp_ tables are purged with the same cutoff and key fields as their main
                    // counterparts, so both copies lose the same dates.
                    foreach (Temp_OutletInfo outInfo in currentConn.Cast<Temp_OutletInfo>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outInfo, new string[] { "_OTNo" });
                    }

                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletInfo");
                }

                try
                {

                    foreach (OutletwiseAuthorityAssesment outautho in currentConn.Cast<OutletwiseAuthorityAssesment>().Where(c => c.VisitDate < Date))
                    {
                        // Two key fields are given, so an object is deleted only when both _OTNo
                        // and _AuthoAssesmentId match the yielded record.
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_AuthoAssesmentId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseAuthorityAssesment");
                }

                try
                {
                    foreach (Temp_OutletwiseAuthorityAssesment outautho in currentConn.Cast<Temp_OutletwiseAuthorityAssesment>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_AuthoAssesmentId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseAuthorityAssesment");
                }

                try
                {
                    foreach (OutletwiseCanvassBy outautho in currentConn.Cast<OutletwiseCanvassBy>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_CanvassById" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseCanvassBy");
                }

                try
                {

                    foreach (Temp_OutletwiseCanvassBy outautho in currentConn.Cast<Temp_OutletwiseCanvassBy>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_CanvassById" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseCanvassBy");
                }

                try
                {


                    // Same composite-key pattern, here outlet number plus opportunity id.
                    foreach (OutletwiseCommunicationOpp outautho in currentConn.Cast<OutletwiseCommunicationOpp>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_OPPId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseCommunicationOpp");
                }

                try
                {
                    foreach (Temp_OutletwiseCommunicationOpp outautho in currentConn.Cast<Temp_OutletwiseCommunicationOpp>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_OPPId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseCommunicationOpp");
                }

                try
                {

                    foreach (OutletwiseLanguage outautho in currentConn.Cast<OutletwiseLanguage>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_LanguageId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseLanguage");
                }

                try
                {





                    foreach (Temp_OutletwiseLanguage outautho in currentConn.Cast<Temp_OutletwiseLanguage>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_LanguageId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseLanguage");
                }

                try
                {

                    // Same pattern for other products, keyed by outlet number plus product id.
                    foreach (OutletwiseOtherProducts outautho in currentConn.Cast<OutletwiseOtherProducts>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_OtherProductsId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseOtherProducts");
                }

                try
                {

                    foreach (Temp_OutletwiseOtherProducts outautho in currentConn.Cast<Temp_OutletwiseOtherProducts>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_OtherProductsId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseOtherProducts");
                }

                try
                {
                    foreach (OutletwiseProductHandle outautho in currentConn.Cast<OutletwiseProductHandle>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_ProductHandleId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseProductHandle");
                }

                try
                {
                    foreach (Temp_OutletwiseProductHandle outautho in currentConn.Cast<Temp_OutletwiseProductHandle>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_ProductHandleId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseProductHandle");
                }

                try
                {
                    foreach (OutletwiseSmokingSolution outautho in currentConn.Cast<OutletwiseSmokingSolution>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_SmokingSolId" });
                    }
                }
                catch (Exception e)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e, "Delete Trans-OutletwiseSmokingSolution");
                }

                try
                {
                    foreach (Temp_OutletwiseSmokingSolution outautho in currentConn.Cast<Temp_OutletwiseSmokingSolution>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_SmokingSolId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletwiseSmokingSolution");
                }

                try
                {
                    // Volume rows are keyed by outlet number plus item id.
                    foreach (OutletByVol outautho in currentConn.Cast<OutletByVol>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_ItemMasterId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletByVol");
                }

                try
                {
                    foreach (Temp_OutletByVol outautho in currentConn.Cast<Temp_OutletByVol>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(outautho, new string[] { "_OTNo", "_ItemMasterId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Temp_OutletByVol");
                }

                try
                {
                    // Invoice headers are matched on the invoice number alone.
                    foreach (InvoiceHeader inv in currentConn.Cast<InvoiceHeader>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(inv, new string[] { "_InvoiceNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-InvoiceHeader");
                }

                try
                {
                    foreach (SuggestedOrder suggested in currentConn.Cast<SuggestedOrder>().Where(c => c.VisitDate < Date))
                    {
                        // Five key fields identify a suggested-order row; all five must match for
                        // DeleteObjectBy to remove it.
                        currentConn.DeleteObjectBy(suggested, new string[] { "_DistributionCenterId", "_SalesRepAccId", "_CustomerId", "_ItemMasterID", "_ERPCusCode" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-SuggestedOrder");
                }

                try
                {
                    foreach (LoyaltyProgramResultForRep loyalty in currentConn.Cast<LoyaltyProgramResultForRep>().Where(c => c.VisitDate < Date))
                    {
                        // The key includes _StartDate, so rows for the same customer and program
                        // that start on different dates are separate objects.
                        currentConn.DeleteObjectBy(loyalty, new string[] { "_CustomerId", "_LoyaltyProgramId", "_StartDate", "_BudgetGroupId", "_ERPCusCode" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-LoyaltyProgramResultForRep");
                }

                try
                {
                    foreach (Outstanding outs in currentConn.Cast<Outstanding>().Where(c => c.VisitDate < Date))
                    {
                        // Outstanding rows are keyed by distribution centre, customer and ERP
                        // customer code.
                        currentConn.DeleteObjectBy(outs, new string[] { "_DistributionCenterId", "_CustomerId", "_ERPCusCode" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Outstanding");
                }

                try
                {
                    // Business development records get a longer window: with transaction date D, a
                    // record whose SyncVisitDate is 31 days before D is deleted, while one exactly
                    // 30 days before D is kept because the comparison is strict.
                    Date2 = Convert.ToDateTime(Common.strTransactionDate).AddDays(-30);
                    foreach (BusinessDevelopment business in currentConn.Cast<BusinessDevelopment>().Where(c => c.SyncVisitDate < Date2))
                    {
                        currentConn.DeleteObjectBy(business, new string[] { "_BusinessDevId" });
                    }

                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-BusinessDevelopment");
                }

                try
                {
                    // Uses SyncVisitDate against the plain cutoff Date, not the 30-day Date2 used
                    // just above.
                    foreach (OutletwiseInvestmentTypes investments in currentConn.Cast<OutletwiseInvestmentTypes>().Where(c => c.SyncVisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(investments, new string[] { "_InvestmentId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletwiseInvestmentTypes");
                }

                try
                {

                    // Inside the lambda, c.Date is the record's own property and the bare Date is
                    // this class's cutoff field.
                    foreach (CallEvaluationAnswers callEvalAn in currentConn.Cast<CallEvaluationAnswers>().Where(c => c.Date < Date))
                    {
                        currentConn.DeleteObjectBy(callEvalAn, new string[] { "_CalEvalId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CallEvaluationAnswers");
                }

                try
                {

                    // Loads every CompetitiveAnalysis row and counts those whose TransDate differs
                    // from the cutoff. With rows dated D, D and two days before D, count is 1 and
                    // the delete pass below runs. If every row is dated D, or the table is empty,
                    // count stays 0 and the pass is skipped.
                    IList<CompetitiveAnalysis> testlist = (IList<CompetitiveAnalysis>)currentConn.LoadAll<CompetitiveAnalysis>().ToList();
                    int count = 0;
                    for (int i = 0; i < testlist.Count; i++)
                    {
                        if (testlist[i].TransDate != Date)
                        {
                            count++;
                        }
                    }
                    if (count > 0)
                    {

                        foreach (CompetitiveAnalysis comp in currentConn.Cast<CompetitiveAnalysis>().Where(c => c.TransDate < Date))
                        {
                            // The key includes _TransDate, so only the copy of a brand and
                            // customer pair with the old date is removed.
                            currentConn.DeleteObjectBy(comp, new string[] { "_BrandId", "_CustomerId", "_TransDate" });
                        }

                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CompetitiveAnalysis");
                }

                try
                {

                    // Pictures are filtered on their own Picturedate property rather than a
                    // VisitDate.
                    foreach (Pictures pic in currentConn.Cast<Pictures>().Where(c => c.Picturedate < Date))
                    {
                        currentConn.DeleteObjectBy(pic, new string[] { "_PictureNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-Pictures");
                }

                try
                {

                    foreach (POSStatusAnswers posAns in currentConn.Cast<POSStatusAnswers>().Where(c => c.Date < Date))
                    {
                        currentConn.DeleteObjectBy(posAns, new string[] { "_POSId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-POSStatusAnswers");
                }

                try
                {

                    // Same count-then-delete pattern as CompetitiveAnalysis, using StockCheckDate.
                    IList<StockCheck> testlist1 = (IList<StockCheck>)currentConn.LoadAll<StockCheck>().ToList();
                    int count2 = 0;
                    for (int i = 0; i < testlist1.Count; i++)
                    {
                        if (testlist1[i].StockCheckDate != Date)
                        {
                            count2++;
                        }
                    }
                    if (count2 > 0)
                    {
                        foreach (StockCheck stockCheck in currentConn.Cast<StockCheck>().Where(c => c.StockCheckDate < Date))
                        {
                            // The key includes _StockCheckDate, so a stock check for the same
                            // customer and item on the cutoff day is kept.
                            currentConn.DeleteObjectBy(stockCheck, new string[] { "_CustomerId", "_ItemMasterId", "_StockCheckDate" });
                        }
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-StockCheck");
                }

                try
                {

                    foreach (SurveyMenuAnswers surveyAns in currentConn.Cast<SurveyMenuAnswers>().Where(c => c.Date < Date))
                    {
                        currentConn.DeleteObjectBy(surveyAns, new string[] { "_SurveyMenuId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-SurveyMenuAnswers");
                }

                try
                {

                    // Group visit details are matched on their detail number alone.
                    foreach (GroupVisitDetail visit in currentConn.Cast<GroupVisitDetail>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(visit, new string[] { "_VisitDetailNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-GroupVisitDetail");
                }

                try
                {

                    // History keeps 90 days: with transaction date D, rows with VisitDate more
                    // than 90 days before D are deleted. The cutoff is parsed again from
                    // Common.strTransactionDate for each row the predicate tests.
                    foreach (LoyaltyProgramResultForRepHistory loyaltySumm in currentConn.Cast<LoyaltyProgramResultForRepHistory>().Where(c => c.VisitDate < Convert.ToDateTime(Common.strTransactionDate).AddDays(-90)))
                    {
                        currentConn.DeleteObjectBy(loyaltySumm, new string[] { "_CustomerId", "_LoyaltyProgramId", "_StartDate", "_BudgetGroupId", "_Year", "_Month", "_ERPCusCode" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-LoyaltyProgramResultForRepHistory");
                }

                try
                {

                    // Unplanned visits are keyed by both their detail number and their outlet
                    // number.
                    foreach (UnplannedVisitDetail unplannedvisit in currentConn.Cast<UnplannedVisitDetail>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(unplannedvisit, new string[] { "_UnplannedVisitDetailNo", "_UnplannedOTNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-UnplannedVisitDetail");
                }

                try
                {

                    // Date1 receives the same value as Date; the IdeaDateTime block then follows
                    // the same count-then-delete pattern against it.
                    Date1 = Convert.ToDateTime(Common.strTransactionDate);
                    IList<IdeaDateTime> testlist2 = (IList<IdeaDateTime>)currentConn.LoadAll<IdeaDateTime>().ToList();
                    int count4 = 0;
                    for (int i = 0; i < testlist2.Count; i++)
                    {
                        if (testlist2[i].VisitDate != Date1)
                        {
                            count4++;
                        }
                    }
                    if (count4 > 0)
                    {
                        foreach (IdeaDateTime ideaDt in currentConn.Cast<IdeaDateTime>().Where(c => c.VisitDate < Date1))
                        {
                            // The key includes _VisitDate, so an outlet's entry for the cutoff day
                            // survives while its earlier entries go.
                            currentConn.DeleteObjectBy(ideaDt, new string[] { "_OTNo", "_VisitDate" });
                        }
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-IdeaDateTime");
                }

                try
                {

                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    // Older sync history rows are removed here, so GetLastSynchBySynchType only
                    // sees rows dated on or after the current transaction date.
                    foreach (RouteSyncHistory route in currentConn.Cast<RouteSyncHistory>().Where(c => c.TransDate < Date1))
                    {
                        currentConn.DeleteObjectBy(route, new string[] { "_RouteSyncHistoryNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-RouteSyncHistory");
                }

                try
                {

                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    // Each of the next blocks resets Date1 to the same parsed transaction date
                    // before filtering.
                    foreach (GroupWiseVisit groupvisit in currentConn.Cast<GroupWiseVisit>().Where(c => c.VisitDate < Date1))
                    {
                        currentConn.DeleteObjectBy(groupvisit, new string[] { "_Id" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-GroupWiseVisit");
                }

                try
                {
                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    foreach (GroupVisitStatus groupvisitstatus in currentConn.Cast<GroupVisitStatus>().Where(c => c.VisitDate < Date1))
                    {
                        currentConn.DeleteObjectBy(groupvisitstatus, new string[] { "_VisitId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-GroupVisitStatus");
                }

                try
                {
                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    foreach (CustomerWiseLoyaltyTotal cusWiseLoyalty in currentConn.Cast<CustomerWiseLoyaltyTotal>().Where(c => c.VisitDate < Date1))
                    {
                        currentConn.DeleteObjectBy(cusWiseLoyalty, new string[] { "_OTNo" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CustomerWiseLoyaltyTotal");
                }

                try
                {
                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    foreach (AMRemark am in currentConn.Cast<AMRemark>().Where(c => c.VisitDate < Date1))
                    {
                        // Remarks are matched on the remark id alone.
                        currentConn.DeleteObjectBy(am, new string[] { "_RemarkId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-AMRemark");
                }

                try
                {
                    Date1 = Convert.ToDateTime(Common.strTransactionDate);
                    foreach (CustomerWiseLastInvoice lstInv in currentConn.Cast<CustomerWiseLastInvoice>().Where(c => c.VisitDate < Date1))
                    {
                        // Last-invoice rows are keyed by invoice number plus item id.
                        currentConn.DeleteObjectBy(lstInv, new string[] { "_InvoiceNo", "_ItemMasterId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CustomerWiseLastInvoice");
                }

                try
                {

                    // Training call answers use their own Date property against the cutoff field,
                    // like the evaluation and survey answers.
                    foreach (TrainingCallAnswers trainingCallAn in currentConn.Cast<TrainingCallAnswers>().Where(c => c.Date < Date))
                    {
                        currentConn.DeleteObjectBy(trainingCallAn, new string[] { "_TrainingCallId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-TrainingCallAnswers");
                }

                try
                {


                    Date1 = Convert.ToDateTime(Common.strTransactionDate);

                    foreach (OutletGroup outletGroup in currentConn.Cast<OutletGroup>().Where(c => c.VisitDate < Date1))
                    {
                        // Outlet groups are matched on the group id alone.
                        currentConn.DeleteObjectBy(outletGroup, new string[] { "_GroupId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-OutletGroup");
                }


                try
                {

                    // Date1 still holds the transaction date assigned in the OutletGroup block,
                    // the same value as Date.
                    foreach (CustomerWiseCurrentSale custSale in currentConn.Cast<CustomerWiseCurrentSale>().Where(c => c.VisitDate < Date1))
                    {
                        currentConn.DeleteObjectBy(custSale, new string[] { "_CustomerId", "_ItemMasterId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CustomerWiseCurrentSale");
                }

                try
                {

                    // Same count-then-delete pattern as CompetitiveAnalysis, using CreditEvalDate.
                    IList<CreditEvaluation> testlist3 = (IList<CreditEvaluation>)currentConn.LoadAll<CreditEvaluation>().ToList();
                    int count3 = 0;
                    for (int i = 0; i < testlist3.Count; i++)
                    {
                        if (testlist3[i].CreditEvalDate != Date)
                        {
                            count3++;
                        }
                    }
                    if (count3 > 0)
                    {
                        foreach (CreditEvaluation creditE in currentConn.Cast<CreditEvaluation>().Where(c => c.CreditEvalDate < Date))
                        {
                            // The key includes _CreditEvalDate, so only the evaluation with the
                            // earlier date is removed for that outlet and item.
                            currentConn.DeleteObjectBy(creditE, new string[] { "_OTNo", "_ItemMasterId", "_CreditEvalDate" });

                        }
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CreditEvaluation");
                }

                try
                {

                    foreach (CompetitorVol coVol in currentConn.Cast<CompetitorVol>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(coVol, new string[] { "_OTNo", "_CompetitorId" });
                    }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-CompetitorVol");
                }

                try
                {


                    foreach (Temp_CompetitorVol TcoVol in currentConn.Cast<Temp_CompetitorVol>().Where(c => c.VisitDate < Date))
                    {
                        currentConn.DeleteObjectBy(TcoVol, new string[] { "_OTNo", "_CompetitorId" });
                    }
                }
                catch (Exception e1)
                {
                    // The label passed here differs in spelling from the type name; it is only the
                    // text reported with the exception.
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, "Delete Trans-TEMPCompetitorVol");
                }

                try
                {
                    // Closes the connection after the last table on the normal path, in its own
                    // try so a failing close is reported rather than rethrown.
                    if (currentConn != null) { currentConn.Close(); }
                }
                catch (Exception e1)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e1, e1.Message);
                }

            }
            catch (Exception e)
            {
                // Reached when the transaction date cannot be parsed or a close fails outside the
                // inner blocks; the connection is closed before the error is reported.
                if (currentConn != null) { currentConn.Close(); }
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(e, e.Message);
            }
        }
        /// <summary>
        /// All confirmed OutLetInfo mark as Dirty
        /// </summary>
        public void MarkasDirty()
        {
            try
            {
                // All confirmed outlets are flagged in one transaction, so a failure part way
                // rolls back every flag already stored.
                this.transaction = (ITransaction)Common.sOffline.BeginTransaction();
                // Only outlets with Confirm set to true are touched; unconfirmed ones keep their
                // current IsDirty value.
                foreach (OutletInfo outin in Common.sOffline.Cast<OutletInfo>().Where(outin => outin.Confirm == true))
                {
                    outin.IsDirty = true;
                    Common.sOffline.StoreObject((object)outin, this.transaction);
                }
                this.transaction.Commit();
            }
            catch
            {
                this.transaction.Rollback();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, passing the given
        /// property name.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public RouteSyncHistory GetLastSynchBySynchType(int intsyncType)
        {
            // Keeps the rows whose SynchType equals intsyncType (a null SynchType never matches),
            // sorts them by PerformedDateTime newest first and returns the first, or null when
            // none match. With matching rows performed at 08:00, 09:00 and 10:00, the 10:00 row is
            // returned; rows with a null PerformedDateTime sort after all dated ones.
            return (RouteSyncHistory)Enumerable.FirstOrDefault<RouteSyncHistory>((IEnumerable<RouteSyncHistory>)Enumerable.OrderByDescending<RouteSyncHistory, DateTime?>((IEnumerable<RouteSyncHistory>)Enumerable.Where<RouteSyncHistory>((IEnumerable<RouteSyncHistory>)Common.sOffline.Cast<RouteSyncHistory>(), (Func<RouteSyncHistory, bool>)(h => (int?)h.SynchType == intsyncType)), (Func<RouteSyncHistory, DateTime?>)(h => h.PerformedDateTime)));
        }

        /// <summary>
        /// The history number is supplied by the caller, and this method does not advance the
        /// counter in Config. UserId, PerformedBy and ZENVAROAccId come from Common rather than from
        /// parameters.
        /// </summary>
        public void insertSyncHistory1(string strRouteSyncHistoryNo, int intDistributionCenterId, string strVisitHeaderNo, string strTransDate, byte intSynchType)
        {
            try
            {
                // The new history row is stored in a transaction so that a failed date parse or
                // store leaves nothing written.
                this.transaction = (ITransaction)Common.sOffline.BeginTransaction();
                RouteSyncHistory routeSyncHistory = new RouteSyncHistory()
                {
                    RouteSyncHistoryNo = strRouteSyncHistoryNo,
                    UserId = Common.UserId,
                    DistributionCenterId = new int?(intDistributionCenterId),
                    VisitHeaderNo = strVisitHeaderNo,
                    TransDate = Convert.ToDateTime(strTransDate),
                    PerformedDateTime = new DateTime?(DateTime.Now),
                    PerformedBy = Common.UserId,
                    SynchType = new byte?(intSynchType),
                    ZENVAROAccId = Common.ZENVAROAccId
                };
                Common.sOffline.StoreObject((object)routeSyncHistory, this.transaction);
                this.transaction.Commit();
            }
            catch
            {
                this.transaction.Rollback();
            }
        }

        /// <summary>
        /// RouteSynchHistoryNo+1 in syn
        /// </summary>
        public void updateSyncHistoryNo()
        {

            try
            {

                // Finds the Config row for the current account and user. When none exists, config
                // is null, the next line throws, and the empty catch below leaves the counter
                // unchanged.
                Config config = Enumerable.FirstOrDefault<Config>((IEnumerable<Config>)Enumerable.Where<Config>(Common.sOffline.Cast<Config>(), (Func<Config, bool>)(con => (int)con.ZENVAROAccId == Common.ZENVAROAccId && con.UserId == Common.UserId)));
                // Advances the counter by exactly one, for example from 41 to 42, which is the
                // step insertSyncHistory1 does not take itself.
                config.NextRouteSyncHistory = config.NextRouteSyncHistory + Decimal.One;
                // Stored without a transaction, so the increment is not undone by any later
                // rollback in this class.
                Common.sOffline.StoreObject((object)config);

                config = (Config)null;
            }
            catch
            {
            }
        }
    }
}
