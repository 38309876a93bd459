/*
 * Reads and writes the current customer's visit detail rows and the per-user Config counter
 * through the shared Common.sOffline store. getVisitDetail turns stored GroupVisitDetail rows into
 * the bindable listVisitDetail, and manipulateData upserts ListGroupVisitDetail entries in one
 * transaction. updateVisitDetailCallEnd later stamps the end time and end GPS onto rows that still
 * lack them, so a row must already be saved before its end can be recorded. checkVisitDetailNo
 * tests whether a visit number is already used on the transaction date, and
 * updateNextVisitDetailID advances Config.NextGroupVisitDetaiId. The class has no store of its own
 * and relies on Common.sOffline, UserId, ZENVAROAccId, intCustomerId and strTransactionDate being
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TORVANEX;
using SiaqodbSyncProvider;
using Xamarin.Forms;
using Sqo;
using Sqo.Transactions;
using Xuni.Forms.Core;
using Xuni.Forms.Input;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// View model for the customer menu screen; every query scopes records to the selected
    /// transaction date (Common.strTransactionDate), the current user and the ZENVAROAccId
    /// account.
    /// </summary>
    class CustomerMenuViewModel
    {
        /// <summary>
        /// Each write method replaces this with a fresh BeginTransaction, so it only refers to the
        /// latest batch opened on this instance.
        /// </summary>
        ITransaction trans;

        /// <summary>
        /// Bound list that getVisitDetail clears and refills in place, one entry per matching
        /// stored row.
        /// </summary>
        public ObservableCollection<ListGroupVisitDetail> listVisitDetail = new ObservableCollection<ListGroupVisitDetail>();

        public bool checkVisitDetailNo(string num) {
            // Compares VisitDate with == against the date part of the transaction date, so it
            // matches only rows whose stored VisitDate has a zero time, as the insert paths here
            // write it; a number already stored today by this user and account returns true.
            if (Common.sOffline.Cast<GroupVisitDetail>().Where(ca => ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId && ca.VisitDetailNo == num).FirstOrDefault() != null) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Upserts one GroupVisitDetail per list entry inside a single transaction; any exception
        /// rolls back every entry in the batch and is thrown on to the caller.
        /// </summary>
        public void manipulateData(ObservableCollection<ListGroupVisitDetail> listGroupVisitDetail)
        {
            trans = Common.sOffline.BeginTransaction();
            DateTime ReferenceDate = DateTime.Now.Date;
            try
            {
                foreach (ListGroupVisitDetail list in listGroupVisitDetail)
                {
                    
                    // Looks up by the entry's own OTNo, while the insert branch writes
                    // Common.intCustomerId, so the two agree only when the entry carries the
                    // current customer's OTNo; the date must match exactly.
                    GroupVisitDetail tesDate = Common.sOffline.Cast<GroupVisitDetail>()
                              .Where(ca => ca.OTNo == list.OTNo)
                              .Where(ca => ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId)
                             .FirstOrDefault();
                    
                    // Update branch: overwrites the activity flags, Productive and Remark;
                    // ReasonId, call times, GPS, battery and version on the stored row stay as
                    // they were.
                    if (tesDate != null)
                    {
                        tesDate.IsStockCheckDone = list.IsstockCheckDone;
                        tesDate.IsCreditEvalDone = list.IsCreditEvalDone;
                        tesDate.IsTotalAgreementDone = list.IsTotalAgreementDone;
                        tesDate.IsImpactDone = list.IsImpactDone;
                        tesDate.IsEvaluationDone = list.IsEvaluationDone;
                        tesDate.IsCompetitiveDone = list.IsCompetitiveDone;
                        tesDate.IsBusinessDevDone = list.IsBusinessDevDone;
                        tesDate.IsIdeaDone = list.IsIdeasDone;
                        tesDate.Productive = list.Productive;
                        tesDate.Remark = list.Remark;
                        Common.sOffline.StoreObject(tesDate, trans);
                    }
                    else
                    {
                        GroupVisitDetail vc = new GroupVisitDetail();
                        vc.VisitDetailNo = list.VisitDetailNo;
                        vc.OTNo = Common.intCustomerId;
                        vc.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        // CallStartDateTime is non-nullable on the entry, so a new row always gets
                        // a start time (DateTime.MinValue if it was never set), while CallEndTime
                        // copies a nullable that may stay null for updateVisitDetailCallEnd to
                        // fill.
                        vc.CallStartTime = new System.Nullable<DateTime>(list.CallStartDateTime);
                        vc.CallEndTime = list.CallEndDateTime;
                        vc.IsStockCheckDone = list.IsstockCheckDone;
                        vc.IsCreditEvalDone = list.IsCreditEvalDone;
                        vc.IsTotalAgreementDone = list.IsTotalAgreementDone;
                        vc.IsImpactDone = list.IsImpactDone;
                        vc.IsEvaluationDone = list.IsEvaluationDone;
                        vc.IsCompetitiveDone = list.IsCompetitiveDone;
                        vc.IsBusinessDevDone = list.IsBusinessDevDone;
                        vc.IsIdeaDone = list.IsIdeasDone;
                        vc.Productive = list.Productive;
                        vc.ReasonId = list.ReasonId;
                        vc.Remark = list.Remark;
                        vc.UserId = Common.UserId;
                        vc.Version = Common.AppVersion;
                        vc.BatteryLevel = list.BatteryLevel;
                        // Only the start coordinates are written, so the end coordinates stay null
                        // on a new row; that null state is what updateVisitDetailCallEnd checks
                        // before stamping them.
                        vc.StartGPSLat = new System.Nullable<float>(list.startGPSLat);
                        vc.StartGPSLong = new System.Nullable<float>(list.startGPSLong);
                        vc.Active = true;
                        vc.Syncable = true;
                        vc.ZENVAROAccId = Common.ZENVAROAccId;
                        Common.sOffline.StoreObject(vc, trans);
                    }
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            listGroupVisitDetail = null;
            
        }
        public void updateNextVisitDetailID(string strFieldNo)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                // LoadAll brings every Config row into memory, and the Where filter then runs on
                // that list.
                List<Config> custVisitStatus = Common.sOffline.LoadAll<Config>()
                             .Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId)
                             .ToList();
                foreach (Config li in custVisitStatus)
                {
                    // Each matching Config row advances by one within the transaction; with two
                    // matching rows holding 7, both become 8.
                    li.NextGroupVisitDetaiId = li.NextGroupVisitDetaiId + 1;
                    Common.sOffline.StoreObject(li, trans);
                }
                trans.Commit();
            }
            catch
            {
                // On failure the increments are rolled back and the exception is not rethrown, so
                // the counter stays unchanged and the caller continues.
                trans.Rollback();
            }
        }
        public ObservableCollection<ListGroupVisitDetail> getVisitDetail()
        {
            listVisitDetail.Clear();
           
            // Filters only on customer and calendar date, not on user or account, so rows that
            // other users saved for this customer on that date are included.
            var custVisited = Common.sOffline.Cast<GroupVisitDetail>().Where(c => c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date);
       
            DateTime ReferenceDate = DateTime.Now.Date;
           
            foreach (TORVANEX.GroupVisitDetail gst in custVisited)
            {
                // Each pass reads its fields from the first matching row rather than from gst, so
                // two stored rows for the day produce two identical entries.
                GroupVisitDetail gStatus = Common.sOffline.Cast<GroupVisitDetail>().Where(sa => sa.OTNo == Common.intCustomerId && Convert.ToDateTime(sa.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                ListGroupVisitDetail vm = new ListGroupVisitDetail();
                vm.VisitDetailNo = gStatus != null ? gStatus.VisitDetailNo : "0"; 
                vm.OTNo = Common.intCustomerId;
                vm.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                // The start time comes from Common.openingStartTime, not from the stored
                // CallStartTime.
                vm.CallStartDateTime = Common.openingStartTime;
                vm.IsstockCheckDone = gStatus.IsStockCheckDone;
                vm.IsCreditEvalDone = gStatus.IsCreditEvalDone;
                vm.IsTotalAgreementDone = gStatus.IsTotalAgreementDone;
                vm.IsImpactDone = gStatus.IsImpactDone;
                vm.IsEvaluationDone = gStatus.IsEvaluationDone;
                vm.IsCompetitiveDone = gStatus.IsCompetitiveDone;
                vm.IsBusinessDevDone = gStatus.IsBusinessDevDone;
                  vm.IsIdeasDone = gStatus.IsIdeaDone; 
                vm.Productive = gStatus.Productive;
                vm.ReasonId = gStatus != null ? gStatus.ReasonId : Convert.ToInt32(gStatus.ReasonId);
                vm.Remark = gStatus != null ? gStatus.Remark : "";
                vm.UserId = gStatus.UserId;
                vm.Version = gStatus.Version;
                vm.BatteryLevel = gStatus.BatteryLevel;
                vm.ZENVAROAccId = gStatus.ZENVAROAccId;
                listVisitDetail.Add(vm);
            }
            return listVisitDetail;
        }
        /// <summary>
        /// Stamps the end time and end GPS on the current customer's rows for the transaction date,
        /// but only where all three end fields are still null, so a second call keeps the first end
        /// time; failures are rolled back and not rethrown.
        /// </summary>
        public void updateVisitDetailCallEnd(DateTime endDateTime, float endLat, float endLong)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                // LoadAll brings every GroupVisitDetail into memory before the filter runs.
                List<GroupVisitDetail> custVisitStatus = Common.sOffline.LoadAll<GroupVisitDetail>()
                              .Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
                              .ToList();
                foreach (GroupVisitDetail li in custVisitStatus)
                {
                    if (li.CallEndTime == null && li.EndGPSLat == null && li.EndGPSLong == null) {
                        li.CallEndTime = endDateTime;
                        li.EndGPSLat = endLat;
                        li.EndGPSLong = endLong;
                        Common.sOffline.StoreObject(li, trans);
                    }
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }
        }

    }
    /// <summary>
    /// Screen-side copy of a GroupVisitDetail row; CallStartDateTime is non-nullable here, unlike
    /// CallEndDateTime, and IsIdeasDone maps to the stored IsIdeaDone.
    /// </summary>
    public class ListGroupVisitDetail
    {
        public string VisitDetailNo { get; set; }
        public string OTNo { get; set; }
        public DateTime VisitDate { get; set; }
        public DateTime CallStartDateTime { get; set; }
        public bool? IsstockCheckDone { get; set; }
        public bool? IsCreditEvalDone { get; set; }
        public bool? IsIdeasDone { get; set; } 
        public bool? IsTotalAgreementDone { get; set; }
        public bool? IsImpactDone { get; set; }
        public bool? IsEvaluationDone { get; set; }
        public bool? IsCompetitiveDone { get; set; }
        public bool? IsBusinessDevDone { get; set; }
        public bool? Productive { get; set; }
        public int? ReasonId { get; set; }
        public string Remark { get; set; }
        public string UserId { get; set; }
        public string Version { get; set; }
        public string BatteryLevel { get; set; }
        public DateTime? CallEndDateTime { get; set; }
        public float startGPSLat { get; set; }
        public float startGPSLong { get; set; }
        /// <summary>
        /// manipulateData never writes the end pair; stored end coordinates come only from
        /// updateVisitDetailCallEnd's parameters.
        /// </summary>
        public float endGPSLat { get; set; }
        public float endGPSLong { get; set; }
        public int ZENVAROAccId { get; set; }
    }
}
