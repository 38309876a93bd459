/*
 * Serves training call screens from the shared Common.sOffline store: it builds fixed pick lists,
 * lists the current user's sales reps, merges active questions with stored answers, and inserts,
 * updates or deletes TrainingCallAnswers rows. Queries read Common.UserId, Common.intCustomerId
 * and Common.strTransactionDate, so these must be set before the methods that use them run. Every
 * method that returns a collection clears and refills one field of this instance and returns that
 * same object, so a view bound to it sees the new rows. insertData converts TrainingCallAnswers1
 * rows into stored TrainingCallAnswers inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sqo;
using Sqo.Transactions;
using System.Collections.ObjectModel;
using TORVANEX;

namespace RalbeTo.ViewModel
{
    class TrainingCallViewModel
    {
        /// <summary>
        /// The collections are created once per view model and reused, so a second call to a get
        /// method replaces the contents in place rather than handing back a new collection.
        /// </summary>
        public ObservableCollection<ListDR> listDR = new ObservableCollection<ListDR>();
        public ObservableCollection<ListAnsTC> listAnsTC = new ObservableCollection<ListAnsTC>();
        public ObservableCollection<ListQuesTC> listQuesTC = new ObservableCollection<ListQuesTC>();
        public ObservableCollection<ListDR> listSalesRep = new ObservableCollection<ListDR>();
        public ObservableCollection<TrainingCallAnswers1> listQuesFromDB = new ObservableCollection<TrainingCallAnswers1>();
        public ObservableCollection<TrainingCallAnswers1> listTrainingCall = new ObservableCollection<TrainingCallAnswers1>();
        public ObservableCollection<TrainingCallAnswers1> listQuesAndAnswers = new ObservableCollection<TrainingCallAnswers1>();
        /// <summary>
        /// Set only by insertData; updateTrainingAnswers uses a transaction of its own.
        /// </summary>
        private ITransaction trans;

        public ObservableCollection<ListDR> getDR()
        {
            listDR.Clear();
            // The "Select One" entry at Id 0 is always added first, so real names start at Id 1.
            listDR.Add(new ListDR { Id = 0, DRName = "Select One" });
            listDR.Add(new ListDR { Id = 1, DRName = "Alex" });
            listDR.Add(new ListDR { Id = 2, DRName = "Blake" });
            listDR.Add(new ListDR { Id = 3, DRName = "Casey" });
            listDR.Add(new ListDR { Id = 4, DRName = "Drew" });
            return listDR;
        }
        public ObservableCollection<ListAnsTC> getAnsTC()
        {
            listAnsTC.Clear();
            // Same layout as getDR: the placeholder sits at Id 0 and real ratings start at 1;
            // getQuestions uses the same "Select One" text for an unanswered question.
            listAnsTC.Add(new ListAnsTC { Id = 0, AnsTC = "Select One" });
            listAnsTC.Add(new ListAnsTC { Id = 1, AnsTC = "Good" });
            listAnsTC.Add(new ListAnsTC { Id = 2, AnsTC = "Average" });
            listAnsTC.Add(new ListAnsTC { Id = 3, AnsTC = "Needs Improvement" });
            return listAnsTC;
        }
        public ObservableCollection<ListQuesTC> getQuesTC()
        {
            listQuesTC.Clear();
            // Unlike the other two fixed lists there is no placeholder here, so the first real
            // question takes Id 0.
            listQuesTC.Add(new ListQuesTC { Id = 0, QueTC = "Planning & Preparation" });
            listQuesTC.Add(new ListQuesTC { Id = 1, QueTC = "Opening" });
            listQuesTC.Add(new ListQuesTC { Id = 2, QueTC = "Situation and Stock Check" });
            listQuesTC.Add(new ListQuesTC { Id = 3, QueTC = "Ideas" });
            listQuesTC.Add(new ListQuesTC { Id = 4, QueTC = "Total Agreement" });
            listQuesTC.Add(new ListQuesTC { Id = 5, QueTC = "Impact the Shopper" });
            listQuesTC.Add(new ListQuesTC { Id = 6, QueTC = "Validate and Value Added" });
            listQuesTC.Add(new ListQuesTC { Id = 7, QueTC = "Evaluation" });

            return listQuesTC;
        }
        public ObservableCollection<ListDR> getSalesRep()
        {
            listSalesRep.Clear();
            // The query is deferred and runs when the loop below enumerates it, keeping only
            // active reps whose UserId equals Common.UserId.
            IEnumerable<Salesrep> rosters = from roster in Common.sOffline.Cast<Salesrep>()
                                            where roster.Active == true && roster.UserId == Common.UserId
                                            select roster;
            // Added before the reps so the placeholder stays at index 0 and keeps Id 0.
            listSalesRep.Add(new ListDR { Id = 0, DRName = "Select One" });
            foreach (Salesrep r in rosters)
            {
                listSalesRep.Add(new ListDR { Id = r.Id, DRName = r.Name });
            }

            return listSalesRep;
        }
        public ObservableCollection<TrainingCallAnswers1> getQuestions()
        {
            listQuesFromDB.Clear();
            IEnumerable<TrainingCallQuestions> colQues = from colques in Common.sOffline.Cast<TrainingCallQuestions>() where colques.Active == true select colques;
            // Today's date with the time cut off; an answer matches only when its stored Date
            // equals this value exactly.
            DateTime dt = DateTime.Now.Date;
            foreach (TrainingCallQuestions q in colQues)
            {
                // One store lookup per active question; it takes the first answer dated today for
                // that question, with no filter on user or customer.
                TrainingCallAnswers TrainingCall = Common.sOffline.Cast<TrainingCallAnswers>().Where(train => train.Date == dt && train.QuestionId == q.Id).FirstOrDefault();
                TrainingCallAnswers1 localque = new TrainingCallAnswers1();
                localque.QuestionId = q.Id;
                localque.QuestionName = q.Question;
                if (TrainingCall != null)
                    localque.Answer = TrainingCall.Answer;
                else
                    localque.Answer = "Select One";
                // Each row is stamped with today and the current user; insertData later overwrites
                // Date and UserId from Common values.
                localque.Date = DateTime.Now.Date;
                localque.UserId = Common.UserId;
                localque.Syncable = true;
                localque.Active = true;
                listQuesFromDB.Add(localque);
            }

            return listQuesFromDB;
        }
        public ObservableCollection<TrainingCallAnswers1> getTrainingCall()
        {
            listTrainingCall.Clear();
            IEnumerable<TrainingCallQuestions> colQues = from colques in Common.sOffline.Cast<TrainingCallQuestions>() where colques.Active == true select colques;
            DateTime dt = DateTime.Now.Date;
            foreach (TrainingCallQuestions q in colQues)
            {
                // Matches the current customer and the calendar day of Common.strTransactionDate,
                // time ignored on both sides; a transaction date string that Convert.ToDateTime
                // cannot parse throws out of this method.
                TrainingCallAnswers TrainingCall = (from ce in Common.sOffline.Cast<TrainingCallAnswers>()
                                                    where ce.CustomerId == Common.intCustomerId && Convert.ToDateTime(ce.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                                                    && ce.QuestionId == q.Id select ce).FirstOrDefault();

                TrainingCallAnswers1 localque = new TrainingCallAnswers1();
                // A question with no stored answer gets TrainingCallId "0" and empty Answer and
                // remark, e.g. question 3 unanswered yields ("0", "", "").
                localque.TrainingCallId = (TrainingCall != null) ? TrainingCall.TrainingCallId : "0";
                localque.CustomerId = Common.intCustomerId;
                localque.QuestionId = q.Id;
                localque.QuestionName = q.Question;
                localque.Answer = (TrainingCall != null) ? TrainingCall.Answer : "";
                localque.remark = (TrainingCall != null) ? TrainingCall.Remark : "";

                listTrainingCall.Add(localque);
            }

            return listTrainingCall;
        }

        public int getSalesRepId(string salesrep)
        {
            // Returns 0 when no active rep has this exact name; if several share it, the loop
            // leaves the Id of the last one enumerated.
            int salesrepId = 0;
            IEnumerable<Salesrep> rosters = from roster in Common.sOffline.Cast<Salesrep>()
                                            where roster.Active == true && roster.Name == salesrep
                                            select roster;
            foreach (Salesrep roster in rosters)
            {
                salesrepId = roster.Id;
            }

            return salesrepId;
        }
        public string getOutlet(string id)
        {
            // Returns an empty string when no active outlet has this OTNo; with duplicates, the
            // last enumerated name wins.
            string result = "";
            IEnumerable<OutletInfo> outlets = from ou in Common.sOffline.Cast<OutletInfo>()
                                              where ou.OTNo == id && ou.Active == true
                                              select ou;
            foreach (OutletInfo outlet in outlets)
            {
                result = outlet.OTName;
            }

            return result;
        }
        public ObservableCollection<TrainingCallAnswers1> getQuesAndAnswers(int dr, string transDate)
        {
            listQuesAndAnswers.Clear();
            DateTime dt = DateTime.Now.Date;

            // The stored Date must equal the parsed transaction date exactly, time included, while
            // insertData stores only the date part.
            IEnumerable<TrainingCallAnswers> TrainingCalls = from tran in Common.sOffline.Cast<TrainingCallAnswers>()
                                                             where tran.Active == true && tran.UserId == Common.UserId
                                                             && tran.SalesRepId == dr
                                                             && tran.Date == Convert.ToDateTime(Common.strTransactionDate)
                                                             select tran;
            foreach (TrainingCallAnswers train in TrainingCalls)
            {
                // DR carries the rep id as text; DrId is not filled here and keeps its default 0.
                listQuesAndAnswers.Add(new TrainingCallAnswers1 { TrainingCallId = train.TrainingCallId, CustomerId = train.CustomerId, QuestionId = train.QuestionId, Answer = train.Answer, Date = train.Date, UserId = train.UserId, DR = train.SalesRepId.ToString(), Outlet = train.OutletNo, remark = train.Remark });
            }
            return listQuesAndAnswers;
        }
        public void updateNextTrainingCallID(string strFieldNo)
        {
            try

            {
                // For every Config row of the current user NextTrainingCall rises by one, e.g. 5
                // becomes 6, each stored on its own without a transaction; any exception is
                // swallowed, so the caller gets no sign of failure.
                List<Config> conf = (from c in Common.sOffline.LoadAll<Config>() where c.UserId == Common.UserId select c).ToList<Config>();

                foreach (Config cf in conf)
                {
                    cf.NextTrainingCall = cf.NextTrainingCall + 1;
                    Common.sOffline.StoreObject(cf);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stores every row inside one transaction, so a failure on any row rolls all of them back
        /// and is thrown on to the caller.
        /// </summary>
        public void insertData(ObservableCollection<TrainingCallAnswers1> QuesAndAnsw)
        {
            //  to training call questionaries
            trans = Common.sOffline.BeginTransaction();
            try
            {
                foreach (TrainingCallAnswers1 quan in QuesAndAnsw)
                {
                    // Each incoming row becomes a fresh TrainingCallAnswers object built field by
                    // field.
                    TrainingCallAnswers que_re = new TrainingCallAnswers();
                    que_re.TrainingCallId = quan.TrainingCallId;
                    // CustomerId is taken from the row, or stored as "0" when the row has none.
                    que_re.CustomerId = quan.CustomerId ?? "0";
                    que_re.QuestionId = quan.QuestionId;
                    que_re.Answer = quan.Answer;
                    // Date comes from Common.strTransactionDate (date part only), not from the
                    // row's own Date, and UserId from Common.UserId.
                    que_re.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
                    que_re.UserId = Common.UserId;
                    que_re.Syncable = true;
                    que_re.Active = true;
                    que_re.OutletNo = quan.Outlet;
                    que_re.SalesRepId = quan.DrId;
                    que_re.Remark = quan.remark;
                    que_re.StartDateTime = quan.startDateTime;
                    que_re.EndDateTime = quan.endDateTime;

                    // Passing trans ties each store to the transaction opened above, so nothing is
                    // final until Commit.
                    Common.sOffline.StoreObject(que_re, trans);

                }
                // Commit runs only after every row was stored without error.
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            // Only the local parameter is cleared; the caller's collection is left as it was.
            QuesAndAnsw = null;
        }

        public void updateTrainingAnswers(string TrainingCallID, string AnswerNew, string userId, int DR)
        {
            ITransaction updateTrans = null;
            try
            {
                // Opening the transaction inside try means a failed query, including
                // DateTime.Parse rejecting the transaction date, is caught and rolled back.
                updateTrans = Common.sOffline.BeginTransaction();
                List<TrainingCallAnswers> trainingCalls = (from trainingId in Common.sOffline.LoadAll<TrainingCallAnswers>()
                                                             where trainingId.TrainingCallId == TrainingCallID && trainingId.UserId == userId
                                                             && trainingId.SalesRepId == DR && trainingId.Date == DateTime.Parse(Common.strTransactionDate)
                                                             select trainingId).ToList<TrainingCallAnswers>();

                foreach (TrainingCallAnswers tc in trainingCalls)
                {
                    // The id is written back with the value it was matched on, so only Answer
                    // really changes; all rows matching the id, user, rep and exact date are
                    // updated.
                    tc.TrainingCallId = TrainingCallID;
                    tc.Answer = AnswerNew;
                    Common.sOffline.StoreObject(tc, updateTrans);
                }
                updateTrans.Commit();
            }
            catch
            {
                // Rolls back the transaction opened here, if it was opened.
                if (updateTrans != null)
                    updateTrans.Rollback();
            }
        }
        public void deleteall(ObservableCollection<TrainingCallAnswers1> deletelist)
        {
            // A null list is ignored and nothing is deleted.
            if (deletelist != null)
            {
                TrainingCallAnswers training = new TrainingCallAnswers();

                foreach (TrainingCallAnswers1 soc in deletelist)
                {
                    training = new TrainingCallAnswers();
                    // Rows with an empty id are skipped; an id of "0" from getTrainingCall still
                    // runs a lookup and deletes only if a stored row carries that id.
                    if (soc.TrainingCallId != "")
                    {
                        // FirstOrDefault returns null when no stored row has this id; such rows
                        // are skipped.
                        training = Common.sOffline.Cast<TrainingCallAnswers>().Where(cs => cs.TrainingCallId == soc.TrainingCallId).FirstOrDefault<TrainingCallAnswers>();
                        // Deletion is keyed on the _TrainingCallId field value of the found object
                        // rather than on the object instance.
                        if (training != null)
                            Common.sOffline.DeleteObjectBy("_TrainingCallId", training);
                    }
                }
                // These assignments only reset locals; the caller's list keeps its items.
                training = null;
                deletelist = null;
            }
        }
    }

    /// <summary>
    /// Used both for the fixed getDR names and for sales reps, where Id holds the rep's stored Id.
    /// </summary>
    public class ListDR
    {
        public int Id { get; set; }
        public string DRName { get; set; }
    }
    public class ListAnsTC
    {
        public int Id { get; set; }
        public string AnsTC { get; set; }
    }
    public class ListQuesTC
    {
        public int Id { get; set; }
        public string QueTC { get; set; }
    }
    public class CustomerEvaluation1
    {
        public bool IsDone1 { get; set; }
        public string customerEvaluationNo1 { get; set; }
        public int id { get; set; }
        public string question { get; set; }
        public int answerId { get; set; }
        public string answeredQuestion { get; set; }

    }

    /// <summary>
    /// UI-side row for one question: it joins question text with answer data; insertData reads DrId
    /// for SalesRepId, while getQuesAndAnswers fills the text field DR instead.
    /// </summary>
    public class TrainingCallAnswers1
    {
        public bool IsDone { get; set; }
        /// <summary>
        /// Kept as a string; getTrainingCall sets "0" for unanswered questions and deleteall skips
        /// only empty values.
        /// </summary>
        public string TrainingCallId { get; set; }
        public string CustomerId { get; set; }
        public int QuestionId { get; set; }
        public string QuestionName { get; set; }
        public string Answer { get; set; }
        public DateTime Date { get; set; }
        public string UserId { get; set; }
        public bool Syncable { get; set; }
        public bool Active { get; set; }
        public string Outlet { get; set; }
        public string DR { get; set; }
        public int DrId { get; set; }
        public string remark { get; set; }
        /// <summary>
        /// Copied unchanged into StartDateTime and EndDateTime by insertData; unset rows keep
        /// DateTime's default value.
        /// </summary>
        public DateTime startDateTime { get; set; }
        public DateTime endDateTime { get; set; }
    }

    public class SalesRep
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }


}
