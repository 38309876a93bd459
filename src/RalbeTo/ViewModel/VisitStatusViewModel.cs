/*
 * Stores a reason and remark for each outlet group visit of the transaction day in the offline
 * store Common.sOffline. The constructor repoints that shared store. The other methods then read
 * the day's group from GroupWiseVisit joined to OutletGroup, list selectable reasons, read or
 * upsert GroupVisitStatus rows and bump the Config visit counter. Status and group queries are
 * scoped to the current user, account and the day in Common.strTransactionDate. ListReason and
 * VisitStatus are the screen-side shapes.
 */
using Sqo;
using System;
using System.Collections.ObjectModel;
using System.Linq;

using TORVANEX;

using SiaqodbSyncProvider;

namespace RalbeTo.ViewModel
{
    public class VisitStatusViewModel
    {
        /// <summary>
        /// Holds the transaction of the latest manipulateData call only.
        /// </summary>
        Sqo.Transactions.ITransaction trans;
        public ObservableCollection<ListReason> listReason = new ObservableCollection<ListReason>();
        public ObservableCollection<VisitStatus> listVisitStatus = new ObservableCollection<VisitStatus>();
        Common cmn;
        SiaqodbOffline sof;

        /// <summary>
        /// Points the shared Common.sOffline at the TORVANEX sync scope, so creating this view
        /// model also changes the database every other view model uses.
        /// </summary>
        public VisitStatusViewModel()
        {
            cmn = new Common();
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }

        /// <summary>
        /// Rebuilds listReason with a "Select One" placeholder at Id 0 ahead of every stored
        /// GroupVisitReason, so the first entry is never a stored reason.
        /// </summary>
        public ObservableCollection<ListReason> getReason()
        {
            listReason.Clear();
            listReason.Add(new ListReason { Id = 0, Reason = "Select One" });
            var g = from gv in Common.sOffline.Cast<GroupVisitReason>()
                    select gv;
            foreach (var gvs in g)
            {
                listReason.Add(new ListReason { Id = gvs.Id, Reason = gvs.Reason });
            }
            return listReason;
        }

        /// <summary>
        /// Maps the current user's statuses for groupId on the transaction day into VisitStatus
        /// items, turning a null remark into an empty string. The shared listVisitStatus is cleared
        /// and returned, not copied.
        /// </summary>
        public ObservableCollection<VisitStatus> getTodayStatus(int groupId)
        {
            listVisitStatus.Clear();
            var visitStatus = from c in Common.sOffline.Cast<GroupVisitStatus>()
                              where (c.UserId == Common.UserId && (Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date) && (c.GroupId == groupId) && (c.ZENVAROAccId == Common.ZENVAROAccId))
                              select c;

            DateTime d = DateTime.Now.Date;
            foreach (var c in visitStatus)
            {
                var Alert = (from ce in Common.sOffline.Cast<GroupVisitStatus>()
                             where (ce.UserId == Common.UserId && (Convert.ToDateTime(ce.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date))
                             select ce).FirstOrDefault();



                VisitStatus ea = new VisitStatus();
                ea.VisitId = c.VisitId;
                ea.GroupId = c.GroupId;
                ea.Remark = c.Remark != null ? c.Remark : "";
                ea.ReasonId = int.Parse(c.ReasonId.ToString());
                ea.Date = c.VisitDate;
                ea.UserId = c.UserId;
                ea.ZENVAROAccId = c.ZENVAROAccId;


                listVisitStatus.Add(ea);
            }
            return listVisitStatus;
        }

        /// <summary>
        /// Upserts each item in one transaction and rethrows after rollback on failure. The lookup
        /// key is user, account and transaction date only, so once a row exists for the day, every
        /// item updates that same first row.
        /// </summary>
        public void manipulateData(ObservableCollection<VisitStatus> visitStatus)
        {


            trans = Common.sOffline.BeginTransaction();

            DateTime d = DateTime.Now.Date;

            try
            {

                
                foreach (VisitStatus prod in visitStatus)
                {
                    var Alert = (from ca in Common.sOffline.Cast<GroupVisitStatus>()
                                 where (ca.UserId == Common.UserId && (Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)&& (ca.ZENVAROAccId == Common.ZENVAROAccId))
                                 select ca).FirstOrDefault();

                    if (Alert != null)
                    {

                        Alert.ReasonId = prod.ReasonId;
                        Alert.Remark = prod.Remark;
                        Common.sOffline.StoreObject(Alert, trans);
                        // Common.chkUpdated tells the caller whether the last item processed
                        // updated an existing row (true) or created one (false).
                        Common.chkUpdated = true;

                    }

                    else
                    {
                        Alert = new GroupVisitStatus();
                        Alert.VisitId = prod.VisitId;
                        Alert.GroupId = prod.GroupId;
                        Alert.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        Alert.UserId = Common.UserId;
                        Alert.ReasonId = prod.ReasonId;
                        Alert.Remark = prod.Remark;
                        // SyncVisitDate gets the same transaction date as VisitDate.
                        Alert.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        // UserId comes from Common, but the account id is taken from the item, so
                        // the caller must fill it in.
                        Alert.ZENVAROAccId = prod.ZENVAROAccId;

                        Common.sOffline.StoreObject(Alert, trans);
                        Common.chkUpdated = false;
                    }
                }

                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw;
            }

            visitStatus = null;

        }

        /// <summary>
        /// Finds the group scheduled for the transaction day by joining GroupWiseVisit to
        /// OutletGroup on GroupId. It skips deleted rows and rows for other users or accounts, and
        /// returns 0 when nothing matches.
        /// </summary>
        public int getCurrentGroupId(DateTime visitdate)
        {
            int groupId=0;
            var p = from groupVisit in Common.sOffline.Cast<GroupWiseVisit>()
                        join outletGroup in Common.sOffline.Cast<OutletGroup>() on groupVisit.GroupId equals outletGroup.GroupId
                        where groupVisit.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && outletGroup.UserId == Common.UserId && groupVisit.ZENVAROAccId == Common.ZENVAROAccId && groupVisit.Deleted == false && outletGroup.ZENVAROAccId == Common.ZENVAROAccId && outletGroup.Deleted == false
                        select groupVisit;
            // Keeps the last match: if groups 3 then 5 are enumerated, 5 is returned.
            foreach (var gvs in p)
            {
                groupId = gvs.GroupId;
            }
                
            return groupId;
        }

        /// <summary>
        /// Counts the day's status rows for groupId; 0 means no status has been saved yet for that
        /// group.
        /// </summary>
        public int checkStatusToday(int groupId)
        {
            return (from gvs in Common.sOffline.Cast<GroupVisitStatus>()
                    where (Convert.ToDateTime(gvs.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && gvs.UserId == Common.UserId && gvs.GroupId == groupId && gvs.ZENVAROAccId == Common.ZENVAROAccId)
                    select gvs).ToList().Count;
                    
        }

        public int getStatusToday(int groupId)
        {
            
            return 0;
        }

        /// <summary>
        /// Adds one to NextGroupVisitId on every Config of the current user and account, e.g. 7
        /// becomes 8, storing each without a transaction; errors are caught and dropped.
        /// </summary>
        public void updateNextVisitStatusID(string strFieldNo)
        {
            try
            {
                foreach (Config c in (from c in Common.sOffline.LoadAll<Config>()
                                      where (c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId)
                                      select c).ToList())
                {

                    c.NextGroupVisitId = c.NextGroupVisitId + 1;
                    Common.sOffline.StoreObject(c);
                }
            }
            catch (Exception ex)
            {

            }
        }
    }

    /// <summary>
    /// One choice in the reason picker; Id 0 is the placeholder added by getReason.
    /// </summary>
    public class ListReason
    {
        public int Id { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>
    /// Screen-side copy of a GroupVisitStatus row, filled by getTodayStatus and written back by
    /// manipulateData.
    /// </summary>
    public class VisitStatus
    {
        public string VisitId { get; set; }
        public int ReasonId { get; set; }
        public string Remark { get; set; }
        public int GroupId { get; set; }

        public DateTime Date { get; set; }

        public string UserId { get; set; }

        public DateTime syncDate { get; set; }
        public int ZENVAROAccId { get; set; }
    }

}
