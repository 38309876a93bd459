/*
 * Reads and writes the visit records for one customer call through the shared Common.sOffline
 * store. The constructor points that store at the TORVANEX sync scope before any method runs.
 * getReason1 and getTodayStatus turn stored CustomerVisitReason and GroupVisitDetail rows into the
 * bindable ObservableCollection fields, clearing and refilling the same instances on each call.
 * manipulateData writes CustomerVisitStatus entries back as GroupVisitDetail rows inside one
 * transaction, and checkVisitStatusToday counts the current customer's rows. Every
 * GroupVisitDetail query filters on Common.UserId, Common.ZENVAROAccId and the calendar date of
 * Common.strTransactionDate, so those statics must be set before calling in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TORVANEX;
using SiaqodbSyncProvider;
using Sqo;
using Sqo.Transactions;
using Xamarin.Forms;

namespace RalbeTo.ViewModel
{
    public class CustomerVisitViewModel
    {
        /// <summary>
        /// Shared by both write methods, and each one replaces it with a new BeginTransaction, so
        /// it only ever refers to the latest batch opened on this instance.
        /// </summary>
        ITransaction trans;

        Common cmn;
        SiaqodbOffline sof;
        /// <summary>
        /// Bound list that getReason1 refills in place; after that call its first entry is always
        /// the Id1 0 placeholder.
        /// </summary>
        public ObservableCollection<ListReason1> listReason1 = new ObservableCollection<ListReason1>();
        public ObservableCollection<CustomerVisitStatus> listCustomerVisitStatus = new ObservableCollection<CustomerVisitStatus>();

        public CustomerVisitViewModel()
        {
            cmn = new Common();
            // The constructor replaces the shared Common.sOffline instance with one for the
            // TORVANEX sync scope, and every view model method reads through that static.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }
        public ObservableCollection<ListReason1> getReason1()
        {
            // Clearing instead of allocating keeps the same collection object, so anything already
            // bound to listReason1 gets the new items through collection-change notifications.
            listReason1.Clear();
            // The placeholder goes in first, so Id1 0 can mean no reason chosen; with three stored
            // reasons the list ends up with four entries.
            listReason1.Add(new ListReason1 { Id1 = 0, Reason1 = "Select One" });
            // Reads every CustomerVisitReason in the store, with no user or account filter.
            var reason = Common.sOffline.Cast<CustomerVisitReason>().Select(cv => cv);
            foreach (TORVANEX.CustomerVisitReason cvreason in reason)
            {
                listReason1.Add(new ListReason1
                 {
                     Id1 = cvreason.Id,
                     Reason1 = cvreason.ReasonName
                 });
            }
            return listReason1;
        }

        public ObservableCollection<CustomerVisitStatus> getTodayStatus(string OTNo)
        {
            listCustomerVisitStatus.Clear();
            // Matches on user, account, the OTNo argument and the calendar date of the transaction
            // date; comparing .Date drops the time, so a row stored at 14:30 on the transaction
            // day still matches.
            var custVisited = Common.sOffline.Cast<GroupVisitDetail>().Where(c => c.UserId == Common.UserId
                                 && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && c.OTNo == OTNo && c.ZENVAROAccId == Common.ZENVAROAccId);
            DateTime ReferenceDate = DateTime.Now.Date;
            foreach (TORVANEX.GroupVisitDetail gst in custVisited)
            {
                GroupVisitDetail gStatus = Common.sOffline.Cast<GroupVisitDetail>().Where(ce => ce.UserId == Common.UserId
                                          && Convert.ToDateTime(ce.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ce.OTNo == OTNo && ce.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                // Each matching row becomes one CustomerVisitStatus, so the result is empty when
                // no visit exists for that customer on that date; OTNo, Productive, Version,
                // BatteryLevel and the GPS floats keep their defaults.
                CustomerVisitStatus vm = new CustomerVisitStatus();
                vm.VisitDetailNo = gst.VisitDetailNo;
                vm.IsstockCheckDone = gst.IsStockCheckDone;
                vm.IscreditEvalDone = gst.IsCreditEvalDone;
                vm.IsideaDone = gst.IsIdeaDone;
                vm.IsTotalAgreementDone = gst.IsTotalAgreementDone;
                vm.IsImpactDone = gst.IsImpactDone;
                vm.IsEvaluationDone = gst.IsEvaluationDone;
                vm.IsCompetitiveDone = gst.IsCompetitiveDone;
                vm.IsBusinessDevDone = gst.IsBusinessDevDone;
                vm.IsCompetitiveDone = gst.IsCompetitiveDone;
                vm.IsBusinessDevDone = gst.IsBusinessDevDone;
                // Null Remark and null ReasonId become an empty string and 0, the same 0 that
                // getReason1 uses for its placeholder.
                vm.Remark = gst.Remark != null ? gst.Remark : "";
                vm.ReasonId = gst.ReasonId != null ? gst.ReasonId : 0;
                vm.VisitDate = gst.VisitDate;
                vm.UserId = gst.UserId;
                // Convert.ToDateTime turns a null value into DateTime.MinValue, so a call with no
                // recorded end shows MinValue here rather than null.
                vm.CallStartDateTime = Convert.ToDateTime(gst.CallStartTime);
                vm.CallEndDateTime = Convert.ToDateTime(gst.CallEndTime);
                vm.ZENVAROAccId = gst.ZENVAROAccId;
                listCustomerVisitStatus.Add(vm);
            }
            return listCustomerVisitStatus;
        }
        /// <summary>
        /// Upserts the visit for the current customer inside one transaction; any failure rolls
        /// back the whole batch and is thrown on to the caller.
        /// </summary>
        public void manipulateData(ObservableCollection<CustomerVisitStatus> visitStatus)
        {
            trans = Common.sOffline.BeginTransaction();
            DateTime ReferenceDate = DateTime.Now.Date;
            try
            {

                foreach (CustomerVisitStatus li in visitStatus)
                {
                    // The lookup does not use any field of li and always searches the current
                    // customer (Common.intCustomerId as text), so every entry in the list resolves
                    // to the same stored row when one exists.
                    GroupVisitDetail todayVisist = Common.sOffline.Cast<GroupVisitDetail>()
                             .Where(ca => ca.UserId == Common.UserId)
                             .Where(ca => Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.OTNo == Common.intCustomerId.ToString() && ca.ZENVAROAccId == Common.ZENVAROAccId)
                            .FirstOrDefault();
                    // Existing row: only Productive, ReasonId, Remark, BatteryLevel and the
                    // bookkeeping fields are overwritten; the stored Is…Done flags, call times and
                    // GPS values are kept.
                    if (todayVisist != null)
                    {
                        todayVisist.Productive = li.Productive;
                        todayVisist.ReasonId = li.ReasonId;
                        todayVisist.Remark = li.Remark;
                        todayVisist.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        todayVisist.UserId = Common.UserId;
                        todayVisist.Version = Common.AppVersion;
                        todayVisist.BatteryLevel = li.BatteryLevel;
                        // Active and Syncable are forced true on both branches.
                        todayVisist.Active = true;
                        todayVisist.Syncable = true;
                        Common.sOffline.StoreObject(todayVisist, trans);
                        // chkUpdated records which branch ran, true after an update and false
                        // after an insert; with several entries the last entry decides.
                        Common.chkUpdated = true;
                    }
                    else
                    {
                        // New row: call times, activity flags and both GPS pairs come from the
                        // entry, while OTNo, user, version and account come from the Common
                        // statics.
                        GroupVisitDetail vm = new GroupVisitDetail();
                        vm.VisitDetailNo = li.VisitDetailNo;
                        vm.OTNo = Common.intCustomerId;
                        // Only the date part is stored, and that is the value the .Date
                        // comparisons in the lookups match against.
                        vm.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        vm.CallStartTime = li.CallStartDateTime;
                        vm.IsStockCheckDone = li.IsstockCheckDone;
                        vm.IsCreditEvalDone = li.IscreditEvalDone;
                        vm.IsIdeaDone = li.IsideaDone;
                        vm.IsTotalAgreementDone = li.IsTotalAgreementDone;
                        vm.IsImpactDone = li.IsImpactDone;
                        vm.IsEvaluationDone = li.IsEvaluationDone;
                        vm.IsCompetitiveDone = li.IsCompetitiveDone;
                        vm.IsBusinessDevDone = li.IsBusinessDevDone;
                        vm.Productive = li.Productive;
                        vm.ReasonId = li.ReasonId;
                        vm.Remark = li.Remark;
                        vm.UserId = Common.UserId;
                        vm.Version = Common.AppVersion;
                        vm.BatteryLevel = li.BatteryLevel;
                        vm.StartGPSLat = li.startGPSLat;
                        vm.StartGPSLong = li.startGPSLong;
                        vm.EndGPSLat = li.endGPSLat;
                        vm.EndGPSLong = li.endGPSLong;
                        vm.Active = true;
                        vm.Syncable = true;
                        vm.CallEndTime = li.CallEndDateTime;
                        vm.ZENVAROAccId = Common.ZENVAROAccId;
                        Common.sOffline.StoreObject(vm, trans);
                        Common.chkUpdated = false;
                    }
                }
                
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            visitStatus = null;
        }

        public int checkVisitStatusToday()
        {
            // ToList materialises the matching rows before counting; 0 means no row matches the
            // current customer, user, account and transaction date.
            int visitStatusCount = Common.sOffline.Cast<GroupVisitDetail>().Where(gvd => Convert.ToDateTime(gvd.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                                                            && gvd.UserId == Common.UserId && gvd.OTNo == Common.intCustomerId && gvd.ZENVAROAccId == Common.ZENVAROAccId).ToList().Count;
            return visitStatusCount;
        }

        public void updateNextCustVisitStatusID(string strFieldNo)
        {
            // Reloads the current user's Config rows for the account and stores each one back as
            // loaded, inside a transaction.
            trans = Common.sOffline.BeginTransaction();
            try
            {
                List<Config> configData = Common.sOffline.LoadAll<Config>()
                                           .Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId)
                                           .ToList();
                foreach (Config li in configData)
                {
                    Common.sOffline.StoreObject(li);
                }
                trans.Commit();
            }
            catch
            {
                // Any exception is rolled back and not rethrown, unlike manipulateData, so the
                // caller carries on normally.
                trans.Rollback();
            }

        }

    }

    /// <summary>
    /// Id1 is either 0 for the placeholder added by getReason1 or a stored CustomerVisitReason.Id.
    /// </summary>
    public class ListReason1
    {
        public int Id1 { get; set; }
        public string Reason1 { get; set; }
    }

    /// <summary>
    /// Carries visit data between the screen and GroupVisitDetail: getTodayStatus fills it from
    /// stored rows, and manipulateData writes it back.
    /// </summary>
    public class CustomerVisitStatus
    {
        public string VisitDetailNo { get; set; }
        public string OTNo { get; set; }
        public DateTime VisitDate { get; set; }
        public DateTime? CallStartDateTime { get; set; }
        public bool? IsstockCheckDone { get; set; }
        public bool? IscreditEvalDone { get; set; }
        public bool? IsideaDone { get; set; }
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
        /// <summary>
        /// GPS values are plain floats, so an unset coordinate is 0 rather than null, and
        /// manipulateData stores that 0 on a new row.
        /// </summary>
        public float startGPSLat { get; set; }
        public float startGPSLong { get; set; }
        public float endGPSLat { get; set; }
        public float endGPSLong { get; set; }
        public int ZENVAROAccId { get; set; }
    }
}
