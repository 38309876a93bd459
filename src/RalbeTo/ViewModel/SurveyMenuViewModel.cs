/*
 * Reads and writes survey answers and business-development activity records for one customer on
 * one transaction day in the offline Siaqodb store. It also flags the matching planned or
 * unplanned visit records once either form is saved. Every query goes through the static
 * Common.sOffline and keys off static Common values such as UserId, ZENVAROAccId, intCustomerId
 * and strTransactionDate, so those must be set before any method runs. The getters clear and
 * refill the public collection fields in place. The activity save and delete methods compare their
 * argument by reference with listOutletWiseActivity to choose a branch, so
 * getDataByOutletWiseActivity has to fill that list first. Most write methods open a transaction
 * in the shared trans field, commit it on success and roll it back on failure, and the save
 * methods leave their results in static Common flags such as chkUpdated and visitDetailNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sqo;
using Sqo.Transactions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using SiaqodbSyncProvider;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// Holds the collections that the survey and business-development screens bind to. Each getter
    /// returns the same instance it cleared and refilled rather than a new one, so a view bound to
    /// a field sees the new rows through collection notifications.
    /// </summary>
    class SurveyMenuViewModel
    {
        /// <summary>
        /// Fixed answer options rebuilt by getAnswer; Id 0 is the placeholder entry.
        /// </summary>
        public ObservableCollection<ListSurveyMenuAnswer> listAnsw = new ObservableCollection<ListSurveyMenuAnswer>();
        public ObservableCollection<ListSurveyMenu> listSurveyMenu = new ObservableCollection<ListSurveyMenu>();
        public ObservableCollection<ListActivities> listActivities = new ObservableCollection<ListActivities>();
        public ObservableCollection<ListActivities> listActivitiesDlt = new ObservableCollection<ListActivities>();
       
        public ObservableCollection<ListActivities> listActivities1 = new ObservableCollection<ListActivities>();
        public ObservableCollection<ListActivity> listActivity = new ObservableCollection<ListActivity>();
        /// <summary>
        /// Today's saved activity records for the current outlet, as last loaded by
        /// getDataByOutletWiseActivity. The activity overloads of manipulateData and
        /// DeletemanipulatedData treat this instance as the "old" state and check whether their
        /// argument is this very object.
        /// </summary>
        public ObservableCollection<ListSelectedActivities> listOutletWiseActivity = new ObservableCollection<ListSelectedActivities>();
        public ObservableCollection<ListSelectedActivities> listOutletWiseActivity1 = new ObservableCollection<ListSelectedActivities>();
        public ObservableCollection<ListActivities> activitylist = new ObservableCollection<ListActivities>();  

        /// <summary>
        /// Reassigned at the start of every write method, so it only ever refers to the transaction
        /// of the most recent call on this instance.
        /// </summary>
        ITransaction trans;
        ITransaction transaction;
        ITransaction transaction1;
        SiaqodbOffline sof;
        Common cmn;

        /// <summary>
        /// Every method below reads the store through Common.sOffline rather than sof, so the
        /// static assignment here is the one they depend on.
        /// </summary>
        public SurveyMenuViewModel()
        {
            cmn = new Common();
            // Replaces whatever store instance other code had already placed in Common with one
            // for the TORVANEX scope.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating the five options. Id 0 "Select One"
        /// sits at the head as the placeholder, and the real answers follow with Ids 1 to 4.
        /// </summary>
        public ObservableCollection<ListSurveyMenuAnswer> getAnswer()
        {
            listAnsw.Clear();
            listAnsw.Add(new ListSurveyMenuAnswer() { Id = 0, Ans = "Select One" });
            listAnsw.Add(new ListSurveyMenuAnswer() { Id = 1, Ans = "Good" });
            listAnsw.Add(new ListSurveyMenuAnswer() { Id = 2, Ans = "Average" });
            listAnsw.Add(new ListSurveyMenuAnswer() { Id = 3, Ans = "Poor" });
            listAnsw.Add(new ListSurveyMenuAnswer() { Id = 4, Ans = "Not Applicable" });
            return listAnsw;
        }

        /// <summary>
        /// Builds one row per active question and fills in the current customer's answer for the
        /// transaction day if one exists. Days are compared through Convert.ToDateTime(...).Date,
        /// so any time part on the stored Date or on strTransactionDate is ignored.
        /// </summary>
        public ObservableCollection<ListSurveyMenu> getSurveyMenu()
        {
            listSurveyMenu.Clear();
            var ls = Common.sOffline.Cast<TORVANEX.SurveyMenuQuestions>().Where(c => c.Active == true);
            DateTime dt = DateTime.Now.Date;
            foreach (TORVANEX.SurveyMenuQuestions item in ls)
            {
                // The sa.Active == item.Active test compares against true, because only active
                // questions reach this point. Answers made inactive by DeletemanipulatedData are
                // therefore skipped, and their questions show up blank again.
                var ba = Common.sOffline.Cast<TORVANEX.SurveyMenuAnswers>().Where(sa => (((sa.CustomerId == Common.intCustomerId) && (Convert.ToDateTime(sa.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date) && (sa.QuestionId == item.Id)) && (sa.Active == item.Active))).FirstOrDefault();
                // A question with no stored answer gets SurveyMenuId "0" and an empty Answer and
                // Remark. deleteall treats "0" as "nothing stored" and skips such rows.
                listSurveyMenu.Add(new ListSurveyMenu() { SurveyMenuId = (ba != null) ? ba.SurveyMenuId : "0", CustomerId = Common.intCustomerId, QuestionId = item.Id, QuestionName = item.Question, Answer = (ba != null) ? ba.Answer : "", Remark = (ba != null) ? ba.Remark : "" });
            }
            return listSurveyMenu;
        }

        /// <summary>
        /// Reads the Config record of the current user and account, adds one to NextSurveyMenuId
        /// and stores it back; for example, a stored 7 becomes 8. If no Config matches, lst is null
        /// and the property access throws. The catch then rolls back without rethrowing, so the
        /// counter stays unchanged and the caller gets no error.
        /// </summary>
        public void updateNextSurveyID(string strFieldNo)
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            try
            {
                TORVANEX.Config lst = Common.sOffline.Cast<TORVANEX.Config>().Where(ca => ((ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId ))).FirstOrDefault();
                int cnt = Convert.ToInt32(lst.NextSurveyMenuId) + 1;
                lst.NextSurveyMenuId = cnt;
                Common.sOffline.StoreObject(lst, trans);
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Upserts one answer record per row of QuesAndAnsw for the current customer and
        /// transaction day, all inside one transaction. A stored record with the same customer, day
        /// and question is overwritten and reactivated. Otherwise a new record is created with
        /// Syncable set. Any exception rolls back every row of the call and is rethrown to the
        /// caller.
        /// </summary>
        public void manipulateData(ObservableCollection<ListSurveyMenu> QuesAndAnsw)
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            DateTime dt = DateTime.Now.Date;
            try
            {
                foreach (ListSurveyMenu item in QuesAndAnsw)
                {
                    // This lookup has no Active filter. An answer soft-deleted by
                    // DeletemanipulatedData is therefore found and reactivated here instead of
                    // being stored a second time.
                    TORVANEX.SurveyMenuAnswers lst = Common.sOffline.Cast<TORVANEX.SurveyMenuAnswers>().Where(sur => (((sur.CustomerId == item.CustomerId.ToString()) && (Convert.ToDateTime(sur.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date)) && (sur.QuestionId == item.QuestionId))).FirstOrDefault();
                    // Neither visit lookup depends on item, so every pass finds the same records.
                    // They run before the store so that VisitDetailNo below gets the right number.
                    // VisitDate is compared as stored against midnight of the transaction day, so
                    // only visit records saved without a time part match.
                    var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                    var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                    // A planned visit counts only when it has no reason, meaning ReasonId is null
                    // or 0. The unplanned check runs after it, so when both exist the unplanned
                    // number wins. When neither exists, Common.visitDetailNo keeps whatever an
                    // earlier call left in it.
                    if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                    {
                        Common.isEvalSaved = true;
                        Common.visitDetailNo = visitdetail.VisitDetailNo;
                    }
                    if (visitdetailUnplanned != null)
                    {
                        Common.isEvalSaved = true;
                        Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;
                    }
                    if (lst != null)
                    {
                        lst.Answer = item.Answer;
                        // Remark is cleared on every save, so the Remark that getSurveyMenu showed
                        // is not carried forward.
                        lst.Remark = null;
                        lst.StartDateTime = item.StartDateTime;
                        lst.EndDateTime = item.EndDateTime;
                        lst.Active = true;
                        lst.VisitDetailNo = Common.visitDetailNo;
                        Common.sOffline.StoreObject(lst, trans);//update Answer
                        // chkUpdated is overwritten for each row, so after the loop it reflects
                        // only the last row: true if that row updated a record, false if it
                        // inserted one.
                        Common.chkUpdated = true;
                    }
                    else
                    {
                        lst = new TORVANEX.SurveyMenuAnswers();
                        lst.SurveyMenuId = item.SurveyMenuId;
                        // The new record takes Common.intCustomerId rather than item.CustomerId.
                        // Rows built by getSurveyMenu carry the same value in either field.
                        lst.CustomerId = Common.intCustomerId;
                        lst.QuestionId = item.QuestionId;
                        lst.Answer = item.Answer;
                        lst.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                        lst.UserId = Common.UserId;
                        lst.Syncable = true;
                        lst.Active = true;
                        lst.Remark = null;
                        lst.StartDateTime = item.StartDateTime;
                        lst.EndDateTime = item.EndDateTime;
                        lst.VisitDetailNo = Common.visitDetailNo;
                        lst.ZENVAROAccId = Common.ZENVAROAccId;
                        Common.sOffline.StoreObject(lst, trans);
                        Common.chkUpdated = false;
                    }
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
                throw;
            }
            QuesAndAnsw = null;
        }

        /// <summary>
        /// Soft-deletes the stored answer behind each row. Active becomes false, Start and End
        /// times become the current time, and Answer is taken from the row. Rows with no stored
        /// answer for that customer, day and question are skipped, and nothing is created. Unlike
        /// manipulateData, a failure is rolled back but not rethrown, so the caller cannot tell it
        /// failed.
        /// </summary>
        public void DeletemanipulatedData(ObservableCollection<ListSurveyMenu> QuesAndAnsw)
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            DateTime dt = DateTime.Now.Date;
            try
            {
                foreach (ListSurveyMenu item in QuesAndAnsw)
                {
                    TORVANEX.SurveyMenuAnswers lst = Common.sOffline.Cast<TORVANEX.SurveyMenuAnswers>().Where(sur => (((sur.CustomerId == item.CustomerId.ToString()) && (Convert.ToDateTime(sur.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date)) && (sur.QuestionId == item.QuestionId))).FirstOrDefault();
                    var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                    var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                    // Same visit-number rule as in manipulateData: a planned visit counts only
                    // without a reason, and an unplanned visit overrides it.
                    if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                    {
                        Common.isEvalSaved = true;
                        Common.visitDetailNo = visitdetail.VisitDetailNo;
                    }
                    if (visitdetailUnplanned != null)
                    {
                        Common.isEvalSaved = true;
                        Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;                        
                    }
                    if (lst != null)
                    {
                        lst.Answer = item.Answer;
                        lst.Remark = null;
                        lst.StartDateTime = DateTime.Now;
                        lst.EndDateTime = DateTime.Now;
                        lst.Active = false;
                        lst.VisitDetailNo = Common.visitDetailNo;
                        Common.sOffline.StoreObject(lst, trans);
                        Common.chkUpdated = true;
                    }
                 
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
            QuesAndAnsw = null;
        }

        /// <summary>
        /// Marks every planned visit of the current user, account and customer on the transaction
        /// day as evaluated. If nothing matches, an empty transaction is committed. Errors are
        /// rolled back and swallowed.
        /// </summary>
        public void updateVisitDetailAfterEvaluation()
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            try
            {
                // LoadAll reads every GroupVisitDetail and the filter runs in memory. VisitDate is
                // reduced to its day here, so a time part does not stop a match, unlike the visit
                // lookups in the save methods.
                List<TORVANEX.GroupVisitDetail> lstVisitDetails = Common.sOffline.LoadAll<TORVANEX.GroupVisitDetail>().Where(c => (((c.UserId == Common.UserId) && (c.ZENVAROAccId == Common.ZENVAROAccId) && (c.OTNo == Common.intCustomerId) && (Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).ToList();
                foreach (var item in lstVisitDetails)
                {
                    item.IsEvaluationDone = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Unplanned-visit counterpart of updateVisitDetailAfterEvaluation. It matches on
        /// UnplannedOTNo and follows the same filter, commit and rollback rules.
        /// </summary>
        public void updateUnplannedVisitDetailAfterEvaluation()
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            try
            {
                List<TORVANEX.UnplannedVisitDetail> lstUnplannedVisitDetails = Common.sOffline.LoadAll<TORVANEX.UnplannedVisitDetail>().Where(c => (((c.UserId == Common.UserId) && (c.ZENVAROAccId == Common.ZENVAROAccId) && (c.UnplannedOTNo == Common.intCustomerId) && (Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).ToList();
                foreach (var item in lstUnplannedVisitDetails)
                {
                    item.IsEvaluationDone = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Counts answer records of the current customer on the transaction day across every user
        /// and account, inactive ones included. A result above 0 means something was saved for that
        /// day, even if it was later soft-deleted.
        /// </summary>
        public int checkEvalToday()
        {
            var ls = Common.sOffline.Cast<TORVANEX.SurveyMenuAnswers>().Where(ca => ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.CustomerId == Common.intCustomerId))).ToList();
            return ls.Count;
        }

      
        /// <summary>
        /// Hard-deletes the stored answer for each row that carries a real SurveyMenuId, matching
        /// on the _SurveyMenuId field. Rows with "" or "0", which is what getSurveyMenu gives
        /// unanswered questions, are skipped. A null list does nothing.
        /// </summary>
        public void deleteall(ObservableCollection<ListSurveyMenu> deletelist)
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;

            try
            {
                if (deletelist != null)
                {
                    TORVANEX.SurveyMenuAnswers ls;
                    foreach (var soc in deletelist)
                    {
                        ls = new TORVANEX.SurveyMenuAnswers();
                        if (soc.SurveyMenuId != "" && soc.SurveyMenuId != "0")
                        {
                            // The lookup matches on SurveyMenuId alone, with no customer, day,
                            // user or account filter.
                            ls = Common.sOffline.Cast<TORVANEX.SurveyMenuAnswers>().Where(cs => cs.SurveyMenuId == soc.SurveyMenuId).FirstOrDefault();
                            Common.sOffline.DeleteObjectBy("_SurveyMenuId", ls);
                        }
                    }
                    ls = null;
                    deletelist = null;
                }
            }
            catch (Exception ex)
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Hard-deletes, by the _BusinessDevId field, the stored business-development record for
        /// each row with a real BusinessDevId. The lookup is limited to the current user and
        /// account. Rows with "" or "0", as getActivityDetail gives activities with no record, are
        /// skipped, and a null list does nothing.
        /// </summary>
        public void deleteBusiness(ObservableCollection<ListSelectedActivities> deletelist)
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;

            try
            {
                if (deletelist != null)
                {
                    TORVANEX.BusinessDevelopment ls;
                    foreach (var soc in deletelist)
                    {
                        ls = new TORVANEX.BusinessDevelopment();
                        if (soc.BusinessDevId != "" && soc.BusinessDevId != "0")
                        {
                            ls = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(cs => (((cs.BusinessDevId == soc.BusinessDevId) && (cs.UserId == Common.UserId) ) && (cs.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            Common.sOffline.DeleteObjectBy("_BusinessDevId", ls);
                        }
                    }
                    ls = null;
                    deletelist = null;
                }
            }
            catch (Exception ex)
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Lists every active business activity, with chkStatus true only when that activity's Id
        /// appears among today's saved records for the current customer. For example, active
        /// activities 1, 2 and 3 with one saved record for 2 give false, true, false. chkId and
        /// lblId are the Id followed by "chk" or "lbl", for example 2chk and 2lbl.
        /// </summary>
        public ObservableCollection<ListActivities> getActivities()
        {
            bool chk = true;
            int cnt = 0;
            listActivities.Clear();
            var lBusinessActivities = Common.sOffline.Cast<TORVANEX.BusinessActivities>().Where(b => b.Active == true);

            foreach (TORVANEX.BusinessActivities item in lBusinessActivities)
            {
                chk = false;
              
                // Reloads listOutletWiseActivity from the store on each pass, with the same result
                // every time. Leaving it loaded is what later lets manipulateData recognise this
                // list by reference.
                getDataByOutletWiseActivity(Common.intCustomerId);
                if (listOutletWiseActivity.Count > 0)
                {
                    foreach (ListSelectedActivities itemAct in listOutletWiseActivity)
                    {
                        if (item.Id == itemAct.ActivityId)
                        {                       
                            // chk is reset to false at the top of each pass, so it ends true only
                            // when at least one of today's records carries this activity's Id.
                            chk = true;
                            cnt++;
                        }                        
                    }
                }

                if (cnt == 0)
                    chk = false;

                listActivities.Add(new ListActivities { Id = item.Id, Activity = item.Activity, chkId = item.Id + "chk", lblId = item.Id + "lbl", chkStatus = chk });
            }
            return listActivities;
        }

        /// <summary>
        /// Lists every active business activity with chkStatus false, for a screen that starts with
        /// nothing ticked. It fills the same listActivities instance that getActivities fills, so a
        /// view bound to either sees this unchecked list. It also leaves listOutletWiseActivity
        /// reloaded for the current customer.
        /// </summary>
        public ObservableCollection<ListActivities> getActivitiesDlt()
        {
            int cnt = 0;
            listActivities.Clear();
            var lBusinessActivities = Common.sOffline.Cast<TORVANEX.BusinessActivities>().Where(b => b.Active == true);

            foreach (TORVANEX.BusinessActivities item in lBusinessActivities)
            {                
                getDataByOutletWiseActivity(Common.intCustomerId);
                if (listOutletWiseActivity.Count > 0)
                {
                    foreach (ListSelectedActivities itemAct in listOutletWiseActivity)
                    {
                        if (item.Id == itemAct.ActivityId)
                        {
                           
                            cnt++;
                        }
                    }
                }

                listActivities.Add(new ListActivities { Id = item.Id, Activity = item.Activity, chkId = item.Id + "chk", lblId = item.Id + "lbl", chkStatus = false });
            }
            return listActivities;
        }

        /// <summary>
        /// Plain Id and Activity list of the active activities, kept in its own listActivities1 so
        /// it does not disturb the checked list. It carries no check state, chkId or lblId.
        /// </summary>
        public ObservableCollection<ListActivities> getActivities1()
        {
            listActivities1.Clear();
            var lClactivity = Common.sOffline.Cast<TORVANEX.BusinessActivities>().Where(b => b.Active == true);
            foreach (TORVANEX.BusinessActivities item in lClactivity)
            {
                listActivities1.Add(new ListActivities { Id = item.Id, Activity = item.Activity, });
            }
            return listActivities1;
        }

        /// <summary>
        /// The outer loop runs over every active record of any customer and any day, not only the
        /// current customer's. The result therefore has one row per such record. For example, two
        /// active records with ActivityId 5 give two rows that both resolve to the same record for
        /// today.
        /// </summary>
        public ObservableCollection<ListActivity> getActivityDetail()
        {
            listActivity.Clear();
            var lActivity = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(c => c.Active == true);
            DateTime dt = DateTime.Now.Date;
            foreach (TORVANEX.BusinessDevelopment item in lActivity)
            {
                // Each row takes the record of its own activity for this customer and day.
                var ba = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(sa => ((sa.CustomerId == Common.intCustomerId) && (sa.ActivityId == item.ActivityId) && (Convert.ToDateTime(sa.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date) && (sa.Deleted == false))).FirstOrDefault();
                // A row with no matching record gets BusinessDevId "0" and empty texts, which is
                // the value deleteBusiness skips.
                listActivity.Add(new ListActivity { BusinessDevId = (ba != null) ? ba.BusinessDevId : "0", CustomerId = Common.intCustomerId, activityId = item.ActivityId, OtherText1 = (ba != null) ? ba.Other1 : "", OtherText2 = (ba != null) ? ba.Other2 : "", Remark = (ba != null) ? ba.Remark : "" }); 
            }
            return listActivity;
        }

        /// <summary>
        /// Soft-deletes the current customer's not-yet-deleted records of this user and account on
        /// the given day by setting Deleted, while Active is left as it was. The stored day at
        /// midnight is compared with date as passed, so a date carrying a time such as 10:30
        /// matches nothing.
        /// </summary>
        public void updateDeleteFlag(DateTime date)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                List<TORVANEX.BusinessDevelopment> lstBusinessDevs = Common.sOffline.LoadAll<TORVANEX.BusinessDevelopment>().Where(c => ((c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.CustomerId == Common.intCustomerId && c.Deleted == false) && (Convert.ToDateTime(c.Date).Date == date))).ToList();
                foreach (var item in lstBusinessDevs)
                {
                    item.Deleted = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Soft-deletes every remark of the given outlet that the remarks grid shows (this user and
        /// account, active, not yet deleted), all dates, in one transaction.
        /// </summary>
        public void deleteItem(string customerId)
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                // Unlike updateDeleteFlag, this applies no date filter, and the customer comes
                // from the argument rather than Common.intCustomerId.
                List<TORVANEX.BusinessDevelopment> lstBusinessDevs = Common.sOffline.LoadAll<TORVANEX.BusinessDevelopment>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.CustomerId == customerId && c.Active == true && c.Deleted == false).ToList();
                foreach (var item in lstBusinessDevs)
                {
                    item.Deleted = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }
        
        /// <summary>
        /// Loads the transaction day's active, not-deleted records of outlet OutletNo for this user
        /// and account into listOutletWiseActivity and returns that same instance. Which object is
        /// returned matters: passing it back to the activity overload of manipulateData or
        /// DeletemanipulatedData selects their update-only branch.
        /// </summary>
        public ObservableCollection<ListSelectedActivities> getDataByOutletWiseActivity(string OutletNo)
        {
            listOutletWiseActivity.Clear();
            var lstGroupedActivities = (from bd in Common.sOffline.Cast<TORVANEX.BusinessDevelopment>()
                                       where (bd.CustomerId == OutletNo && bd.UserId == Common.UserId && bd.Active == true && Convert.ToDateTime(bd.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && bd.Deleted == false && bd.ZENVAROAccId == Common.ZENVAROAccId)
                                       select new 
                                                 { bd.ActivityId,bd.CustomerId,bd.BusinessDevId,bd.Date,bd.StartDateTime,bd.EndDateTime,bd.Remark,bd.Other1,bd.Other2}); 
                                      
                                      

            foreach (var item in lstGroupedActivities)
            {
                // Date is not copied into these rows; getDataByOutletWiseActivity1 is the method
                // that fills Date.
                listOutletWiseActivity.Add(new ListSelectedActivities { ActivityId = item.ActivityId, CustomerId = item.CustomerId, BusinessDevId = item.BusinessDevId, Remark = item.Remark, OtherText1 = item.Other1, OtherText2 = item.Other2, StartDateTime = Convert.ToDateTime(item.StartDateTime),  EndDateTime = Convert.ToDateTime(item.EndDateTime) });
            }
            return listOutletWiseActivity;
        }

        /// <summary>
        /// Lists the outlet's active, not-deleted records of this user and account across all days,
        /// collapsed to one row per distinct remark and day. Only CustomerId, Date and Remark are
        /// filled, so ActivityId and BusinessDevId stay at their defaults.
        /// </summary>
        public ObservableCollection<ListSelectedActivities> getDataByOutletWiseActivity1(string OutletNo)
        {
            listOutletWiseActivity1.Clear();
            var lstGroupedActivities = from bd in Common.sOffline.Cast<TORVANEX.BusinessDevelopment>()
                                       where(bd.CustomerId == OutletNo && bd.UserId == Common.UserId && bd.Active == true && bd.Deleted == false && bd.ZENVAROAccId == Common.ZENVAROAccId)
                                       group new { bd.CustomerId, bd.Remark, Date = Convert.ToDateTime(bd.Date).Date } by new { bd.CustomerId, bd.Remark, Date = Convert.ToDateTime(bd.Date).Date } into g

                                       select new { g.Key.CustomerId, g.Key.Date, g.Key.Remark };

            foreach (var item in lstGroupedActivities)
            {
                listOutletWiseActivity1.Add(new ListSelectedActivities { CustomerId = item.CustomerId, Date = item.Date, Remark = item.Remark});
            }
  
            return listOutletWiseActivity1;
        }

        /// <summary>
        /// Appends the Activity text of each business activity whose Id equals ActivityId.
        /// activitylist is not cleared here, so each call adds to what earlier calls left in it.
        /// </summary>
        public ObservableCollection<ListActivities> GetActivityNameById(int ActivityId)
        {
            foreach (TORVANEX.BusinessActivities item in Common.sOffline.Cast<TORVANEX.BusinessActivities>().Where(ba => ba.Id == ActivityId))
            {
                activitylist.Add(new ListActivities { Activity = item.Activity});
            }
            return activitylist;
        }

        /// <summary>
        /// Marks every planned visit of the current user, account and customer on the transaction
        /// day as business-development done. It follows the same filter, commit and
        /// swallowed-rollback pattern as updateVisitDetailAfterEvaluation.
        /// </summary>
        public void updateVisitDetailAfterBusinessDev()
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            try
            {
                List<TORVANEX.GroupVisitDetail> lstVisitDetails = Common.sOffline.LoadAll<TORVANEX.GroupVisitDetail>().Where(c => (((c.UserId == Common.UserId) && (c.ZENVAROAccId == Common.ZENVAROAccId) && (c.OTNo == Common.intCustomerId) && (Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).ToList();
                foreach (var item in lstVisitDetails)
                {
                    item.IsBusinessDevDone = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Unplanned-visit counterpart of updateVisitDetailAfterBusinessDev, matching on
        /// UnplannedOTNo.
        /// </summary>
        public void updateUnplannedVisitDetailAfterBusinessDev()
        {
            trans = Common.sOffline.BeginTransaction();//Begin Transaction;
            try
            {
                List<TORVANEX.UnplannedVisitDetail> lstUnplannedVisitDetails = Common.sOffline.LoadAll<TORVANEX.UnplannedVisitDetail>().Where(c => (((c.UserId == Common.UserId) && (c.ZENVAROAccId == Common.ZENVAROAccId) && (c.UnplannedOTNo == Common.intCustomerId) && (Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).ToList();
                foreach (var item in lstUnplannedVisitDetails)
                {
                    item.IsBusinessDevDone = true;
                    Common.sOffline.StoreObject(item, trans);
                }
                trans.Commit();//Commit Transaction;
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
            }
        }

        /// <summary>
        /// Saves the ticked activities for the current customer and transaction day in one
        /// transaction. If activ is the loaded listOutletWiseActivity itself, it only rewrites
        /// records that already exist. Otherwise it soft-deletes records whose activity is missing
        /// from activ, then updates or inserts one record per row of activ. On success it commits
        /// and flushes. On failure it rolls back and rethrows.
        /// </summary>
        public void manipulateData(ObservableCollection<ListSelectedActivities> activ)
        {
            DateTime dt = DateTime.Now.Date;
            try
            {
                int chk = 0;
                trans = Common.sOffline.BeginTransaction();//Begin Transaction;
                // An empty list writes nothing, but the transaction is still committed and the
                // store flushed.
                if (activ.Count > 0)
                {
                    // ObservableCollection does not override Equals, so this is reference
                    // identity. It is true only when the caller passes the very
                    // listOutletWiseActivity instance, not a copy with the same rows.
                    if (activ.Equals(listOutletWiseActivity))
                    {
                        foreach (ListSelectedActivities itemNew in activ)
                        {                           
                            // This branch updates only records that already exist. An activity
                            // with no stored record for the day is skipped, and VisitDetailNo is
                            // not rewritten here.
                            TORVANEX.BusinessDevelopment ssa = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(ca => ((ca.CustomerId == Common.intCustomerId && ca.ActivityId == itemNew.ActivityId) && ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date))) && (ca.ZENVAROAccId == Common.ZENVAROAccId)).FirstOrDefault();
                            var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetail.VisitDetailNo;
                            }
                            if (visitdetailUnplanned != null)
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;
                            }
                            if (ssa != null)
                            {
                                ssa.Remark = itemNew.Remark;
                                ssa.Other1 = itemNew.OtherText1;
                                ssa.Other2 = itemNew.OtherText2;
                                ssa.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                ssa.StartDateTime = Common.businessDevStartDateTime;
                                ssa.EndDateTime = Common.businessDevEndDateTime;
                                ssa.ZENVAROAccId = Common.ZENVAROAccId;
                                ssa.Active = true;
                                ssa.Deleted = false;
                                ssa.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                Common.sOffline.StoreObject(ssa, trans);
                                Common.chkUpdated = true;
                            }
                        }
                    }
                    else if (!activ.Equals(listOutletWiseActivity))
                    {
                        // Every non-empty list that is not listOutletWiseActivity lands here. For
                        // example, old activities {1, 2} and new {2, 3}: 1 has no counterpart and
                        // is soft-deleted, 2 is updated, and 3 is inserted by the loop below.
                        foreach (ListSelectedActivities InactiveOld in listOutletWiseActivity)
                        {
                            foreach (ListSelectedActivities itemNew in activ)
                            {
                                // chk counts the new rows that share this old row's ActivityId. It
                                // is reset to 0 after each old row, so it only decides that row.
                                if (InactiveOld.ActivityId == itemNew.ActivityId)
                                    chk = ++chk;
                            }

                            if (chk == 0)
                            {
                                // This lookup, like the one for new rows below, does not filter by
                                // user, account or Deleted. A record soft-deleted earlier is
                                // therefore found again and revived instead of duplicated.
                                TORVANEX.BusinessDevelopment bActivity = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(ca => ((ca.CustomerId == Common.intCustomerId && ca.ActivityId == InactiveOld.ActivityId) && ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).FirstOrDefault();
                                if (bActivity != null)
                                {
                                    bActivity.Remark = InactiveOld.Remark;
                                    bActivity.Other1 = InactiveOld.OtherText1;
                                    bActivity.Other2 = InactiveOld.OtherText2;
                                    bActivity.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                    bActivity.StartDateTime = Common.businessDevStartDateTime;
                                    bActivity.EndDateTime = Common.businessDevEndDateTime;
                                    // Common.visitDetailNo still holds the value from a previous
                                    // call at this point, because the visit lookups for this call
                                    // run only in the loop below.
                                    bActivity.VisitDetailNo = Common.visitDetailNo;
                                    bActivity.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                    bActivity.Active = false;
                                    bActivity.Deleted = true;
                                    Common.sOffline.StoreObject(bActivity, trans);
                                    Common.chkUpdated = true;
                                }                               
                            }
                            chk = 0;
                        }
                        foreach (ListSelectedActivities item in activ)
                        {
                            TORVANEX.BusinessDevelopment ssa = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(ca => ((ca.CustomerId == Common.intCustomerId && ca.ActivityId == item.ActivityId) && ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).FirstOrDefault();
                            var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetail.VisitDetailNo;
                            }
                            if (visitdetailUnplanned != null)
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;
                            }
                            if (ssa != null)
                            {
                                ssa.Remark = item.Remark;
                                ssa.Other1 = item.OtherText1;
                                ssa.Other2 = item.OtherText2;
                                ssa.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                ssa.StartDateTime = Common.businessDevStartDateTime;
                                ssa.EndDateTime = Common.businessDevEndDateTime;
                                ssa.VisitDetailNo = Common.visitDetailNo;
                                ssa.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                ssa.Active = true;
                                ssa.Deleted = false;                               
                                Common.sOffline.StoreObject(ssa, trans);
                                Common.chkUpdated = true;
                            }

                            else
                            {
                                // The new record takes BusinessDevId straight from the row;
                                // nothing in this method generates one.
                                ssa = new TORVANEX.BusinessDevelopment();
                                ssa.BusinessDevId = item.BusinessDevId;
                                ssa.CustomerId = Common.intCustomerId;
                                ssa.ActivityId = item.ActivityId;
                                ssa.Remark = item.Remark;
                                ssa.Other1 = item.OtherText1;
                                ssa.Other2 = item.OtherText2;
                                ssa.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                ssa.UserId = Common.UserId;
                                ssa.Syncable = true;
                                ssa.Active = true;
                                ssa.Deleted = false;
                                ssa.StartDateTime = Common.businessDevStartDateTime;
                                ssa.EndDateTime = Common.businessDevEndDateTime;
                                ssa.VisitDetailNo = Common.visitDetailNo;
                                ssa.ZENVAROAccId = Common.ZENVAROAccId;
                                ssa.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                Common.sOffline.StoreObject(ssa, trans);
                                // chkUpdated is overwritten for each row, so after the loop it
                                // reflects only the last row of activ.
                                Common.chkUpdated = false;
                            }
                        }
                    }
                }
                // Flush runs only once Commit has succeeded.
                trans.Commit();//Commit Transaction;
                Common.sOffline.Flush();
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
                if (transaction1 != null)
                    transaction1.Rollback();//Rollback Transaction
                // Rethrowing lets the caller see the failure after every row of this call has been
                // rolled back.
                throw;
            }

            activ = null;
        }

        /// <summary>
        /// Applies the activity rows in activ to the stored records of the current customer and day
        /// without creating any. If activ is listOutletWiseActivity itself, matching records only
        /// get their texts and times rewritten. For any other list, every matching record is
        /// soft-deleted. Failures are rolled back and not rethrown, so Flush and the chkDataFetched
        /// reset are skipped without any signal to the caller.
        /// </summary>
        public void DeletemanipulatedData(ObservableCollection<ListSelectedActivities> activ)
        {
            DateTime dt = DateTime.Now.Date;
            try
            {
                trans = Common.sOffline.BeginTransaction();//Begin Transaction;
                if (activ.Count > 0)
                {
                    // This branch leaves Active and Deleted untouched, so it never removes
                    // anything; the lookup is also limited to the current account.
                    if (activ.Equals(listOutletWiseActivity))
                    {
                        foreach (ListSelectedActivities itemNew in activ)
                        {
                            TORVANEX.BusinessDevelopment ssa = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(ca => ((ca.CustomerId == Common.intCustomerId && ca.ActivityId == itemNew.ActivityId) && ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date) && ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetail.VisitDetailNo;
                            }
                            if (visitdetailUnplanned != null)
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;
                            }
                            if (ssa != null)
                            {
                                ssa.Remark = itemNew.Remark;
                                ssa.Other1 = itemNew.OtherText1;
                                ssa.Other2 = itemNew.OtherText2;
                                ssa.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                ssa.StartDateTime = Common.businessDevStartDateTime;
                                ssa.EndDateTime = Common.businessDevEndDateTime;
                                ssa.ZENVAROAccId = Common.ZENVAROAccId;
                                ssa.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                Common.sOffline.StoreObject(ssa, trans);
                                Common.chkUpdated = true;
                            }
                        }

                    }
                    else if (!activ.Equals(listOutletWiseActivity))
                    {
                        // Every row of activ is deleted here. The rows are not compared with the
                        // loaded list, so activ should hold only the activities to remove.
                        foreach (ListSelectedActivities InactiveOld in activ)
                        {
                            TORVANEX.BusinessDevelopment bActivity = Common.sOffline.Cast<TORVANEX.BusinessDevelopment>().Where(ca => ((ca.CustomerId == Common.intCustomerId && ca.ActivityId == InactiveOld.ActivityId) && ((Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date)))).FirstOrDefault();
                            var visitdetail = Common.sOffline.Cast<TORVANEX.GroupVisitDetail>().Where(ca => (((ca.OTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            var visitdetailUnplanned = Common.sOffline.Cast<TORVANEX.UnplannedVisitDetail>().Where(ca => (((ca.UnplannedOTNo == Common.intCustomerId) && (ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date) && (ca.UserId == Common.UserId)) && (ca.ZENVAROAccId == Common.ZENVAROAccId))).FirstOrDefault();
                            if ((visitdetail != null) && (visitdetail.ReasonId == null || visitdetail.ReasonId == 0))
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetail.VisitDetailNo;
                            }
                            if (visitdetailUnplanned != null)
                            {
                                Common.isBusinessDevSaved = true;
                                Common.visitDetailNo = visitdetailUnplanned.UnplannedVisitDetailNo;
                            }
                            if (bActivity != null)
                            {
                                bActivity.Remark = InactiveOld.Remark;
                                bActivity.Other1 = InactiveOld.OtherText1;
                                bActivity.Other2 = InactiveOld.OtherText2;
                                bActivity.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                                bActivity.StartDateTime = Common.businessDevStartDateTime;
                                bActivity.EndDateTime = Common.businessDevEndDateTime;
                                bActivity.VisitDetailNo = Common.visitDetailNo;
                                bActivity.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                bActivity.Active = false;
                                bActivity.Deleted = true;
                                Common.sOffline.StoreObject(bActivity, trans);
                                Common.chkUpdated = true;
                            }
                        }
                    }

                    // chkDataFetched is cleared only when the list was non-empty and no exception
                    // occurred earlier in the try block.
                    Common.chkDataFetched = false;
                }
                trans.Commit();//Commit Transaction;
                Common.sOffline.Flush();
            }
            catch
            {
                trans.Rollback();//Rollback Transaction
                if (transaction1 != null)
                    transaction1.Rollback();//Rollback Transaction
            }

            activ = null;
        }
    }
}
