/*
 * Loads and saves one customer's point-of-sale status answers in the Siaqodb offline store
 * (Common.sOffline), always scoped to the day in Common.strTransactionDate and to the customer,
 * user and account ids held in Common, so those must be set before any call. Read methods clear
 * and refill instance-level ObservableCollections and return the same collection object each time,
 * so a bound view sees each refill. Question id 2 (stick containers) is read, shown and
 * deactivated apart from all other questions, and getStickAnswer builds its check-list from the
 * stored id 2 answer. Write methods open a transaction on the store, store each changed object
 * under it and commit, rolling back when anything throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Linq;
using Sqo;
using TORVANEX;
using Sqo.Transactions;

namespace RalbeTo.ViewModel
{
   internal class POSStatusViewModel
    {
        /// <summary>
        /// Fixed answer choices for ordinary questions, rebuilt by getAnswer.
        /// </summary>
        public ObservableCollection<ListAnswer> listAnsw = new ObservableCollection<ListAnswer>();
        /// <summary>
        /// Template stick-container options, rebuilt on every getStickAnswer call and copied into
        /// listStickAnsw with their Selected flags.
        /// </summary>
        public ObservableCollection<ListStickAnswer> listStickAnsw1 = new ObservableCollection<ListStickAnswer>();
        public ObservableCollection<ListStickAnswer> listStickAnsw = new ObservableCollection<ListStickAnswer>();
        public ObservableCollection<ListPOSEvaluation> listPOSEvaluation = new ObservableCollection<ListPOSEvaluation>();
        /// <summary>
        /// Holds only the question id 2 row produced by getStickContainerEvaluation.
        /// </summary>
        public ObservableCollection<ListPOSEvaluation> listStickContainerEvaluation = new ObservableCollection<ListPOSEvaluation>();
        public ObservableCollection<ListQuestion> listQues = new ObservableCollection<ListQuestion>();
        /// <summary>
        /// Filled by getDataByPOSQuestion with stored stick-container answers.
        /// </summary>
        public ObservableCollection<ListPOSEvaluation> listPOSAnswer = new ObservableCollection<ListPOSEvaluation>();
        /// <summary>
        /// Shared by every write method; each one replaces it with a new transaction at its start,
        /// so calls on one instance must not overlap.
        /// </summary>
        Sqo.Transactions.ITransaction trans;
        public ObservableCollection<ListAnswer> getAnswer()
        {
            listAnsw.Clear();
            // Id 0 is a placeholder entry, not an answer that is stored.
            listAnsw.Add(new ListAnswer() { Id = 0, Ans = "Select One" });
            listAnsw.Add(new ListAnswer() { Id = 1, Ans = "Yes" });
            listAnsw.Add(new ListAnswer() { Id = 2, Ans = "No" });
            listAnsw.Add(new ListAnswer() { Id = 3, Ans = "Material Needed" });
            listAnsw.Add(new ListAnswer() { Id = 4, Ans = "Placement Needs Improvement" });
            return listAnsw;
        }
        public ObservableCollection<ListStickAnswer> getStickAnswer()
        {
            Boolean bStick=true;
            int iStickCount = 0;
            listStickAnsw1.Clear();
          listStickAnsw.Clear();
            listStickAnsw1.Add(new ListStickAnswer() { Id = 1, Ans = "Yes", Selected = false });
         
           
            listStickAnsw1.Add(new ListStickAnswer() { Id = 2, Ans = "Needed DH", Selected = false });
            listStickAnsw1.Add(new ListStickAnswer() { Id = 3, Ans = "Needed JPGL", Selected = false });
            listStickAnsw1.Add(new ListStickAnswer() { Id = 4, Ans = "Needed BL", Selected = false });
       
            listStickAnsw1.Add(new ListStickAnswer() { Id = 5, Ans = "Needed CAP", Selected = false });
            listStickAnsw1.Add(new ListStickAnswer() { Id = 6, Ans = "Placement Needs Improvement", Selected = false });
           
            // Each option's Selected flag is true when the stored stick-container answer text
            // contains the option's label; for example, a stored answer "Needed DH,Needed CAP"
            // selects Id 2 and Id 5 and leaves the rest false.
            foreach (ListStickAnswer list in listStickAnsw1)
            {
                // Reset per option so a match for an earlier option does not carry over.
                bStick = false;


                // Reloads the question id 2 row from the store on each pass, so the flags reflect
                // what is stored at the moment of the call.
                getStickContainerEvaluation();
                if (listStickContainerEvaluation.Count > 0)
                {
                    foreach (ListPOSEvaluation b in listStickContainerEvaluation)
                    {
                        // A substring test, so a stored answer holding several labels selects each
                        // of them; the empty string used when nothing is stored matches no label.
                        if (b.Answer.Contains(list.Ans))
                        {
                            bStick = true;
                            iStickCount++;
                        }
                    }
                   
                }
                // iStickCount is never reset, so this only forces false while no option has
                // matched yet, a case in which bStick is already false.
                if (iStickCount == 0)
                {
                    bStick = false;
                }
                // New objects are added rather than the template items, so the template list keeps
                // Selected false.
                listStickAnsw.Add(new ListStickAnswer() { Ans = list.Ans, Selected = bStick, Id = list.Id });   
                
            }
            
            return listStickAnsw;
        }
        public ObservableCollection<ListPOSEvaluation> getPOSEvaluation()
        {
            listPOSEvaluation.Clear();
            var list = ((Siaqodb)Common.sOffline);
            // Every active question except id 2, which belongs to getStickContainerEvaluation.
            IEnumerable<POSStatusQuestions> posQues = list.Cast<POSStatusQuestions>().Where(c => c.Active == true && c.Id != 2);
            DateTime Now = DateTime.Now.Date;

            foreach (POSStatusQuestions pp in posQues)
            {
                // Dates are compared after conversion and truncation to the day, so an answer
                // saved at any time on the transaction day matches; the Active filter hides
                // answers deactivated by the delete methods.
                POSStatusAnswers posAns = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(ce => ce.CustomerId == Common.intCustomerId && ce.Active == true &&
                Convert.ToDateTime(ce.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ce.QuestionId == pp.Id && ce.QuestionId != 2).FirstOrDefault();
                ListPOSEvaluation li = new ListPOSEvaluation();
                // With no stored answer the row still appears, with POSId "0" and empty answer and
                // remark, so the screen lists every question.
                li.POSId = posAns == null ? "0" : posAns.POSId;
                li.CustomerId = Common.intCustomerId;
                li.QuestionId = pp.Id;
                li.QuestionName = pp.Question;
                li.Answer = posAns == null ? "" : posAns.Answer;
                li.remark = posAns == null ? "" : posAns.Remark;

                listPOSEvaluation.Add(li);
            }
            return listPOSEvaluation;
        }

        public ObservableCollection<ListPOSEvaluation> getStickContainerEvaluation()
        {
            listStickContainerEvaluation.Clear();
            var list = ((Siaqodb)Common.sOffline);
            // Only question id 2; the result is a single row when that question is active, or
            // nothing when it is not.
            IEnumerable<POSStatusQuestions> posQues = list.Cast<POSStatusQuestions>().Where(c => c.Active == true && c.Id == 2);
            DateTime Now = DateTime.Now.Date;

            foreach (POSStatusQuestions pp in posQues)
            {
                // Takes the first active answer to question 2 for the customer on the transaction
                // day.
                POSStatusAnswers posAns = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(ce => ce.CustomerId == Common.intCustomerId && ce.Active == true &&
                Convert.ToDateTime(ce.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ce.QuestionId == 2).FirstOrDefault();
                ListPOSEvaluation li = new ListPOSEvaluation();
                li.POSId = posAns == null ? "0" : posAns.POSId;
                li.CustomerId = Common.intCustomerId;
                li.QuestionId = pp.Id;
                li.QuestionName = pp.Question;
                li.Answer = posAns == null ? "" : posAns.Answer;
                li.remark = posAns == null ? "" : posAns.Remark;

                listStickContainerEvaluation.Add(li);
            }
            return listStickContainerEvaluation;
        }

        public ObservableCollection<ListQuestion> getQuestion()
        {
            listQues.Clear();
            // A fixed label list built in memory; nothing here is read from the store.
            listQues.Add(new ListQuestion() { Id = 0, Que = "YSP" });
            listQues.Add(new ListQuestion() { Id = 1, Que = "Stick Containers" });
            listQues.Add(new ListQuestion() { Id = 2, Que = "Price Comms" });
            listQues.Add(new ListQuestion() { Id = 3, Que = "Dangler" });
            listQues.Add(new ListQuestion() { Id = 4, Que = "Display" });
            return listQues;
        }

        public int checkEvalToday()
        {
            // No Active filter, so answers deactivated earlier on the same day still count; a
            // result above 0 means an evaluation was recorded for this customer on the transaction
            // day.
            int check = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(ca => Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.CustomerId == Common.intCustomerId).ToList().Count;

            return check;
        }

        /// <summary>
        /// Increments the NextPOSId counter in the Config row of the current user and account under
        /// a transaction.
        /// </summary>
        public void updateNextPOSID(string strFieldNo)
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();
            try
            {
                Config conf = ((Siaqodb)Common.sOffline).Cast<Config>().Where(ca => ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();

                // Stored value converted and raised by one, for example 41 becomes 42.
                int id = Convert.ToInt32(conf.NextPOSId);
                id = id + 1;
                conf.NextPOSId = id;
                var x = Common.sOffline.StoreObject(conf, trans);
                trans.Commit();
            }
            catch (Exception)
            {
                // Any failure, including a missing Config row, rolls back and returns quietly,
                // leaving the counter as it was.
                trans.Rollback();
            }
        }


        /// <summary>
        /// Upserts one stored answer per row for the transaction day and records in Common which
        /// visit the answers belong to; all rows commit together or none do.
        /// </summary>
        public void manipulateData(ObservableCollection<ListPOSEvaluation> QuesAndAnsw)
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();

            try
            {

                DateTime Now = DateTime.Now.Date;
                
                foreach (ListPOSEvaluation ex in QuesAndAnsw)
                {
                    // Existing answers are found regardless of Active, so a deactivated answer is
                    // reused and set active again instead of duplicated.
                    POSStatusAnswers posAns = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(pos => pos.CustomerId == ex.CustomerId.ToString() &&
                    Convert.ToDateTime(pos.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && pos.QuestionId == ex.QuestionId).FirstOrDefault();

                    // Planned and unplanned visits for this customer on the transaction day decide
                    // Common.visitDetailNo, which new answers carry.
                    GroupVisitDetail listgv = ((Siaqodb)Common.sOffline).Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                    UnplannedVisitDetail listgvUnp = ((Siaqodb)Common.sOffline).Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                    if (listgv != null)
                    {
                        // A planned visit counts only when it has no reason recorded, null or 0.
                        if (listgv.ReasonId == null || listgv.ReasonId == 0)
                        {
                            Common.isImpactSaved = true;
                            Common.visitDetailNo = listgv.VisitDetailNo;
                        }
                    }
                    // Checked after the planned visit, so when both exist the unplanned visit's
                    // number wins.
                    if (listgvUnp != null)
                    {
                        Common.isImpactSaved = true;
                        Common.visitDetailNo = listgvUnp.UnplannedVisitDetailNo;
                    }
                    // An update keeps the stored POSId, date and VisitDetailNo and replaces only
                    // answer, remark, times and the active flag.
                    if (posAns != null)
                    {
                        posAns.Answer = ex.Answer;
                        posAns.Remark = ex.remark;
                        posAns.Active = true;
                        posAns.StartDateTime = ex.StartDateTime;
                        posAns.EndDateTime = ex.EndDateTime;
                        Common.sOffline.StoreObject(posAns, trans);
                        Common.chkUpdated = true;
                    }
                    else
                    {
                        // New answers are flagged Syncable and take their date from the
                        // transaction date, not the clock.
                        posAns = new POSStatusAnswers();
                        posAns.POSId = ex.POSId;
                        posAns.CustomerId = Common.intCustomerId.ToString();
                        posAns.QuestionId = ex.QuestionId;
                        posAns.Answer = ex.Answer;
                        posAns.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                        posAns.UserId = Common.UserId;
                        posAns.Syncable = true;
                        posAns.Active = true;
                        posAns.Remark = ex.remark;
                        posAns.StartDateTime = ex.StartDateTime;
                        posAns.EndDateTime = ex.EndDateTime;
                        posAns.VisitDetailNo = Common.visitDetailNo;
                        posAns.ZENVAROAccId = Common.ZENVAROAccId;
                        Common.sOffline.StoreObject(posAns, trans);
                        // chkUpdated ends up describing only the last row processed: true if it
                        // updated an answer, false if it inserted one.
                        Common.chkUpdated = false;
                    }

                }
                trans.Commit();
            }
            catch (Exception)
            {
                trans.Rollback();
                // Unlike the other write methods, the error is rethrown after rollback so the
                // caller learns the save failed.
                throw;
            }
            QuesAndAnsw = null;
        }

        /// <summary>
        /// For each row that already has a stored answer on the transaction day, marks it inactive
        /// instead of removing it; rows with nothing stored are skipped.
        /// </summary>
        public void DeletemanipulatedData(ObservableCollection<ListPOSEvaluation> QuesAndAnsw)
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();

            try
            {

                DateTime Now = DateTime.Now.Date;

                foreach (ListPOSEvaluation ex in QuesAndAnsw)
                {
                    POSStatusAnswers posAns = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(pos => pos.CustomerId == ex.CustomerId.ToString() &&
                    Convert.ToDateTime(pos.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && pos.QuestionId == ex.QuestionId).FirstOrDefault();

                    GroupVisitDetail listgv = ((Siaqodb)Common.sOffline).Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                    UnplannedVisitDetail listgvUnp = ((Siaqodb)Common.sOffline).Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                    if (listgv != null)
                    {
                        if (listgv.ReasonId == null || listgv.ReasonId == 0)
                        {
                            Common.isImpactSaved = true;
                            Common.visitDetailNo = listgv.VisitDetailNo;
                        }
                    }
                    if (listgvUnp != null)
                    {
                        Common.isImpactSaved = true;
                        Common.visitDetailNo = listgvUnp.UnplannedVisitDetailNo;
                    }
                    // Remark is cleared and both times are stamped with the current clock, while
                    // the passed Answer is still written.
                    if (posAns != null)
                    {
                        posAns.Answer = ex.Answer;
                        posAns.Remark = null;
                        posAns.StartDateTime = DateTime.Now;
                        posAns.EndDateTime = DateTime.Now;
                        posAns.Active = false;
                        posAns.VisitDetailNo = Common.visitDetailNo;
                        Common.sOffline.StoreObject(posAns, trans);
                        Common.chkUpdated = true;
                    }

                }
                trans.Commit();
            }
            catch (Exception)
            {
                // Errors are swallowed after rollback, so the caller cannot tell whether anything
                // changed.
                trans.Rollback();
            }
            QuesAndAnsw = null;
        }

        /// <summary>
        /// Marks the current outlet's questionnaire answers (every question but id 2) for the
        /// transaction date inactive, as DeletemanipulatedData does.
        /// </summary>
        public void deletePOSEvaluating()
        {
            deactivateTodayAnswers(false);
        }

        /// <summary>
        /// Marks the current outlet's stick container answers (question id 2) for the transaction
        /// date inactive.
        /// </summary>
        public void deleteStickContainers()
        {
            deactivateTodayAnswers(true);
        }

        /// <summary>
        /// Deactivates today's active answers for the current customer, choosing the
        /// stick-container answer or all others by the flag.
        /// </summary>
        void deactivateTodayAnswers(bool stickContainers)
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();
            try
            {
                // The test (QuestionId == 2) == stickContainers picks question 2 when the flag is
                // true and every other question when it is false; all answers are loaded and then
                // filtered in memory.
                var answers = ((Siaqodb)Common.sOffline).LoadAll<POSStatusAnswers>().Where(pos => pos.CustomerId == Common.intCustomerId && pos.Active == true &&
                    Convert.ToDateTime(pos.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && (pos.QuestionId == 2) == stickContainers).ToList();
                foreach (POSStatusAnswers posAns in answers)
                {
                    posAns.Active = false;
                    Common.sOffline.StoreObject(posAns, trans);
                }
                trans.Commit();
            }
            catch (Exception)
            {
                trans.Rollback();
            }
        }

        /// <summary>
        /// Permanently removes stored answers matching each row's POSId, without a transaction.
        /// </summary>
        public void deleteall(ObservableCollection<ListPOSEvaluation> deletelist)
        {
            try
            {
                if (deletelist != null)
                {
                    POSStatusAnswers OSPList;
                    foreach (ListPOSEvaluation soc in deletelist)
                    {
                        OSPList = new POSStatusAnswers();
                        // Only an empty POSId is skipped; the "0" given to rows with no stored
                        // answer still goes through the lookup.
                        if (soc.POSId != "")
                        {
                            OSPList = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(cs => cs.POSId == soc.POSId).FirstOrDefault();
                            // Deletes by the stored _POSId field of the object found, so one call
                            // can remove every answer that shares that id.
                            Common.sOffline.DeleteObjectBy("_POSId", OSPList);
                        }
                    }
                    // Any exception ends the loop and is swallowed, so rows after the failing one
                    // are left untouched.
                    OSPList = null;
                    deletelist = null;
                }
            }
            catch (Exception)
            {

            }
        }

        public ObservableCollection<ListPOSEvaluation> getDataByPOSQuestion(string OutletNo, int QuestionId)
        {
            listPOSAnswer.Clear();
            // Selects active question id 2 answers for the given outlet, current user and account
            // on the transaction day; the QuestionId argument does not enter the filter.
            var answerList = ((Siaqodb)Common.sOffline).Cast<POSStatusAnswers>().Where(bd => bd.CustomerId == OutletNo && bd.UserId == Common.UserId && bd.Active == true &&
                Convert.ToDateTime(bd.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && bd.QuestionId == 2 && bd.ZENVAROAccId == Common.ZENVAROAccId).Select(bd => new
                {
                    QuestionId = bd.QuestionId,
                    CustomerId = bd.CustomerId,
                    POSId = bd.POSId,
                    Date = bd.Date,
                    StartDateTime = bd.StartDateTime,
                    EndDateTime = bd.EndDateTime,
                    remark = bd.Remark,
                    Answer = bd.Answer,
                    Active = bd.Active
                }).ToList();
            foreach (var bd in answerList)
            {
                // QuestionName is left unset, and the start and end times go through
                // Convert.ToDateTime before being copied.
                listPOSAnswer.Add(new ListPOSEvaluation { QuestionId = bd.QuestionId, CustomerId = bd.CustomerId, POSId = bd.POSId, remark = bd.remark, Answer = bd.Answer,StartDateTime=Convert.ToDateTime(bd.StartDateTime),EndDateTime=Convert.ToDateTime(bd.EndDateTime) });
            }

          
            return listPOSAnswer;
        }
        /// <summary>
        /// Sets IsImpactDone on every planned visit record of the current customer for the
        /// transaction day, in one transaction.
        /// </summary>
        public void updateVisitDetailAfterImpact()
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();
            try
            {
                 // All records are loaded and filtered in memory; the day is compared after
                 // truncating both dates, ignoring the time of day.
                 var lstVisitDetail=((Siaqodb)Common.sOffline).LoadAll<GroupVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();
                
                foreach(GroupVisitDetail vd in lstVisitDetail)
                {
                    vd.IsImpactDone = true;
                    Common.sOffline.StoreObject(vd, trans);
                }
                 trans.Commit();
            }
            catch (Exception)
            {
                trans.Rollback();
            }
        }


        /// <summary>
        /// Same marking as updateVisitDetailAfterImpact, applied to unplanned visit records matched
        /// by UnplannedOTNo.
        /// </summary>
        public void updateUnplannedVisitDetailAfterImpact()
        {
            trans = ((Siaqodb)Common.sOffline).BeginTransaction();
            try
            {

                var lstVisitDetail = ((Siaqodb)Common.sOffline).LoadAll<UnplannedVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();
                foreach (UnplannedVisitDetail vd in lstVisitDetail)
                {
                    vd.IsImpactDone = true;
                    Common.sOffline.StoreObject(vd, trans);
                }
                trans.Commit();
            }
            catch (Exception)
            {
                // A failure rolls back every record in the batch and is not reported to the
                // caller.
                trans.Rollback();
            }
        }

    }

    /// <summary>
    /// A choice in the ordinary answer drop-down, as built by getAnswer.
    /// </summary>
    public class ListAnswer
    {
        public int Id { get; set; }
        public string Ans { get; set; }
    }

    /// <summary>
    /// A stick-container option, where Selected shows whether the stored answer already contains
    /// its label.
    /// </summary>
    public class ListStickAnswer
    {
        public int Id { get; set; }
        public string Ans { get; set; }
        public bool Selected { get; set; }
    }

    public class ListQuestion
    {
        public int Id { get; set; }
        public string Que { get; set; }
        public bool Active { get; set; }
    }

    /// <summary>
    /// One question row passed between the screen and the store: read methods fill it from stored
    /// answers or defaults, write methods read Answer, remark, times and ids from it.
    /// </summary>
    public class ListPOSEvaluation
    {
        /// <summary>
        /// "0" marks a row with no stored answer when built by getPOSEvaluation or
        /// getStickContainerEvaluation.
        /// </summary>
        public string POSId { get; set; }
        public string CustomerId { get; set; }
        public int QuestionId { get; set; }
        public string QuestionName { get; set; }
        public string Answer { get; set; }
        public string remark { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
