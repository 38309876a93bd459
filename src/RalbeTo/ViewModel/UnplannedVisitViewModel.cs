/*
 * Keeps a field rep's unplanned outlet visits in the offline object store held in Common.sOffline,
 * scoped to Common.ZENVAROAccId, Common.UserId and the day in Common.strTransactionDate.
 * UnplannedVisitViewModel reads and upserts UnplannedVisitDetail records, closes open calls with
 * an end time and position, and bumps the per-user counters in Config that the next visit and
 * outlet numbers come from. ListUnplannedOutlet is the flat shape moved between the screen and
 * those records. Each writing method opens its own transaction in the shared trans field, so
 * overlapping calls on one instance would replace each other's handle.
 */
using System;
using System.Linq;

using Sqo;

using System.Collections.ObjectModel;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    class UnplannedVisitViewModel
    {
        /// <summary>
        /// Reassigned by every writing method at its start, so it only holds the transaction of the
        /// most recent call.
        /// </summary>
        Sqo.Transactions.ITransaction trans;
        /// <summary>
        /// getUnplannedVisitDetail returns this collection itself rather than a copy, so a later
        /// call clears the collection a caller already holds.
        /// </summary>
        public ObservableCollection<ListUnplannedOutlet> listUnplannedVisitDetail = new ObservableCollection<ListUnplannedOutlet>();

        /// <summary>
        /// Increments NextUnplannedVisitDetaiId on the first Config of the current user and account
        /// inside a transaction, e.g. 41 becomes 42.
        /// </summary>
        public void updateNextUnplannedVisitDetailID(string strFieldNo)
        {

            trans = Common.sOffline.BeginTransaction();
            try
            {

                var Configs = (from ca in Common.sOffline.Cast<Config>()
                               where (ca.UserId == Common.UserId  && ca.ZENVAROAccId == Common.ZENVAROAccId)
                               select ca).FirstOrDefault();

                // If no Config matches, Configs is null and this throws; the catch rolls back and
                // the caller gets no signal.
                int ts = Convert.ToInt32(Configs.NextUnplannedVisitDetaiId) + 1;


                Configs.NextUnplannedVisitDetaiId = ts;
                Common.sOffline.StoreObject(Configs, trans);
                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
            }
        }

        /// <summary>
        /// Same steps as updateNextUnplannedVisitDetailID, applied to NextUnplannedOTNo.
        /// </summary>
        public void updateNextUnplannedOTNo(string strFieldNo)
        {

            trans = Common.sOffline.BeginTransaction();
            try
            {

                var Configs = (from ca in Common.sOffline.Cast<Config>()
                               where (ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId)
                               select ca).FirstOrDefault();

                int ts = Convert.ToInt32(Configs.NextUnplannedOTNo) + 1;


                Configs.NextUnplannedOTNo = ts;
                Common.sOffline.StoreObject(Configs, trans);
                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
            }
        }

        /// <summary>
        /// Upserts each list item as an UnplannedVisitDetail, all in one transaction: if any store
        /// fails, nothing is committed and the exception is rethrown to the caller.
        /// </summary>
        public void manipulateData(ObservableCollection<ListUnplannedOutlet> listunplannedVisitDetail)
        {


            trans = Common.sOffline.BeginTransaction();

            DateTime d = DateTime.Now.Date;

            try
            {

                foreach (ListUnplannedOutlet unplannedV in listunplannedVisitDetail)
                {
                    // A record is matched on outlet number, visit date equal to the transaction
                    // date, user and account; only the first match is updated.
                    var Alert = (from ca in Common.sOffline.Cast<UnplannedVisitDetail>()
                                 where ca.UnplannedOTNo == unplannedV.unplannedOTNo
                                 where ((ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId) && (ca.ZENVAROAccId == Common.ZENVAROAccId))
                                 select ca).FirstOrDefault();

                    // An existing record only takes the new remark and end coordinates; its start
                    // time, start position and other fields stay as stored.
                    if (Alert != null)
                    {

                        Alert.Remark = unplannedV.remark;
                        Alert.EndGPSLat = unplannedV.endGPSLat;
                        Alert.EndGPSLong = unplannedV.endGPSLong;
                        Common.sOffline.StoreObject(Alert, trans);


                    }

                    else
                    {
                        Alert = new UnplannedVisitDetail();

                        Alert.UnplannedVisitDetailNo = unplannedV.unplannedVisitDetailNo;
                        Alert.UnplannedOTNo = unplannedV.unplannedOTNo;
                        Alert.OTName = unplannedV.outletName;
                        Alert.OTAddress = unplannedV.outletAddress;
                        Alert.OTTown = unplannedV.outletTown;
                        // The visit date is the transaction date, not the device clock, so the
                        // lookup above finds this record on the next save of the same day.
                        Alert.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        Alert.UserId = Common.UserId;
                        Alert.Remark = unplannedV.remark;
                        Alert.GPSLat = unplannedV.gpsLat;
                        Alert.GPSLong = unplannedV.gpsLong;
                        Alert.CallStartTime = unplannedV.callStartTime;
                        Alert.CallEndTime = unplannedV.callEndTime;
                        // New records are created active and marked for sync, stamped with the
                        // running app version.
                        Alert.Active = true;
                        Alert.Syncable = true;
                        Alert.Version = Common.AppVersion;
                        Alert.BatteryLevel = unplannedV.BatteryLevel;
                        Alert.ZENVAROAccId = Common.ZENVAROAccId;


                        Common.sOffline.StoreObject(Alert, trans);
                    }
                }

                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw;
            }

            listunplannedVisitDetail = null;


        }


        /// <summary>
        /// Closes today's open calls for the current outlet (Common.intCustomerId). A record is
        /// changed only while its end time and both end coordinates are all still null, so a call
        /// already closed keeps its first end values.
        /// </summary>
        public void updateUnplannedVisitDetailCallEnd(DateTime endDateTime, float endLat, float endLong)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                var UnplannedCalls = (from c in Common.sOffline.LoadAll<UnplannedVisitDetail>()
                                      where (c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
                                      select c).ToList();

                foreach (var call in UnplannedCalls)
                {
                    if (call.CallEndTime == null && call.EndGPSLat == null && call.EndGPSLong == null)
                    {
                        call.CallEndTime = endDateTime;
                        call.EndGPSLat = endLat;
                        call.EndGPSLong = endLong;
                        Common.sOffline.StoreObject(call);
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
            }


        }

        /// <summary>
        /// Rebuilds the shared list with one entry per UnplannedVisitDetail for the current outlet
        /// on the transaction date; unlike the writing methods, this query does not filter by user
        /// or account.
        /// </summary>
        public ObservableCollection<ListUnplannedOutlet> getUnplannedVisitDetail()
        {
            listUnplannedVisitDetail.Clear();
            var unplanne = from c in Common.sOffline.Cast<UnplannedVisitDetail>()
                           where (c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
                           select c;

            DateTime d = DateTime.Now.Date;
            foreach (var c in unplanne)
            {
                var Alert = (from sa in Common.sOffline.Cast<UnplannedVisitDetail>()
                             where (sa.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(sa.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)
                             select sa).FirstOrDefault();

                ListUnplannedOutlet Unplanned = new ListUnplannedOutlet();

                Unplanned.unplannedVisitDetailNo = Alert != null ? Alert.UnplannedVisitDetailNo : "0";
                Unplanned.unplannedOTNo = Common.intCustomerId;
                Unplanned.visitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                // The start time comes from Common.unplannedstartTime, not from the stored record.
                Unplanned.callStartTime = Common.unplannedstartTime;
                Unplanned.IsstockCheckDone = Alert.IsStockCheckDone;
                Unplanned.IscreditEvalDone = Alert.IsCreditEvalDone;
                Unplanned.IsTotalAgreementDone = Alert.IsTotalAgreementDone;
                Unplanned.IsImpactDone = Alert.IsImpactDone;
                Unplanned.IsEvaluationDone = Alert.IsEvaluationDone;
                Unplanned.IsCompetitiveDone = Alert.IsCompetitiveDone;
                Unplanned.IsBusinessDevDone = Alert.IsBusinessDevDone;
                Unplanned.IsIdeasDone = Alert.IsIdeaDone;
                Unplanned.remark = Alert!=null?Alert.Remark:"";
                Unplanned.userId = Alert.UserId;
                Unplanned.ZENVAROAccId = Alert.ZENVAROAccId;




                listUnplannedVisitDetail.Add(Unplanned);


            }
            return listUnplannedVisitDetail;
        }

    }
    /// <summary>
    /// Flat view of one unplanned visit passed between the screen and UnplannedVisitDetail.
    /// manipulateData reads it to create or update records, and getUnplannedVisitDetail fills it
    /// back.
    /// </summary>
    public class ListUnplannedOutlet
    {
        public string unplannedVisitDetailNo { get; set; }
        public string unplannedOTNo { get; set; }
        public string outletName { get; set; }
        public string outletAddress { get; set; }
        public string outletTown { get; set; }
        public DateTime visitDate { get; set; }
        public string userId { get; set; }
        public string remark { get; set; }
        public float gpsLat { get; set; }
        public float gpsLong { get; set; }
        public DateTime? callStartTime { get; set; }
        public DateTime? callEndTime { get; set; }

        /// <summary>
        /// Nullable completion flags copied from the stored record's matching Is...Done values;
        /// null carries over a null stored value.
        /// </summary>
        public bool? IsstockCheckDone { get; set; }
        public bool? IscreditEvalDone { get; set; }
        public bool? IsIdeasDone { get; set; }
        public bool? IsTotalAgreementDone { get; set; }
        public bool? IsImpactDone { get; set; }
        public bool? IsEvaluationDone { get; set; }
        public bool? IsCompetitiveDone { get; set; }
        public bool? IsBusinessDevDone { get; set; }


        /// <summary>
        /// These are written to EndGPSLat and EndGPSLong only when manipulateData updates an
        /// existing record.
        /// </summary>
        public float endGPSLat { get; set; }
        public float endGPSLong { get; set; }
        public string Version { get; set; }
        public string BatteryLevel { get; set; }
        public int ZENVAROAccId { get; set; }

    }
}
