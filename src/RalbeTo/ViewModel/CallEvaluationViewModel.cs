/*
 * Pairs the active call evaluation questions with any answer stored for the current customer and
 * transaction date, supplies the fixed answer choices, and writes answers back to the offline
 * store. All context comes from static Common fields (sOffline, intCustomerId, UserId,
 * ZENVAROAccId, strTransactionDate), which must be set before any call. manipulateData upserts
 * answers and tags them with the visit detail number found for the customer. DeletemanipulateData
 * marks existing answers inactive, and deleteall removes stored answers by CalEvalId.
 * updateVisitDetail and updateUnplannedVisitDetail flag the day's visit records, and
 * updateNextCALLEvalID advances Config.NextCallEvalId.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using TORVANEX;

namespace RalbeTo.ViewModel
{
	class CallEvaluationViewModel
	{
		/// <summary>
		/// Holds the transaction of whichever method ran last; each method begins a new one and
		/// assigns it here.
		/// </summary>
		Sqo.Transactions.ITransaction trans;
		public ObservableCollection<ListCallEvaluation> listCallEvaluation = new ObservableCollection<ListCallEvaluation>();

		public ObservableCollection<ListCallEvaluation> getCallEvaluation()
		{
			listCallEvaluation.Clear();
			// Only questions with Active set are listed, and each produces exactly one row whether
			// or not it has an answer.
			var listQA = Common.sOffline.Cast<CallEvaluationQuestion>().Where (c => c.Active);

			var currentDate = DateTime.Now.Date;
			foreach(var item in listQA)
			{

				// Only active answers of the current customer dated on the transaction day count.
				// The first such answer for the question is used.
				var itemCe = Common.sOffline.Cast<CallEvaluationAnswers>().Where (ce => { if (ce.CustomerId == Common.intCustomerId) {
						if (Convert.ToDateTime (ce.Date).Date == Convert.ToDateTime (Common.strTransactionDate).Date && ce.Active) {
							return ce.QuestionId == item.Id;
						}
					} return false; }).FirstOrDefault ();
				var lce = new ListCallEvaluation();
				// "0" and an empty answer mark a question with no stored answer. deleteall skips
				// rows whose CalEvalId is "0" or empty.
				lce.CalEvalId = itemCe != null ? itemCe.CalEvalId : "0";
				lce.CustomerId = Common.intCustomerId;
				lce.QuestionId = item.Id;
				lce.QuestionName = item.Question;
				lce.Answer = itemCe != null ? itemCe.Answer : "";
				listCallEvaluation.Add (lce);
			}


			return listCallEvaluation;
		}
		public ObservableCollection<ListCallEvaluationAns> listAns = new ObservableCollection<ListCallEvaluationAns>();
		public ObservableCollection<ListCallEvaluationAns> getCallEvaluationAns()
		{
			listAns.Clear();
			// Id 0 is a placeholder first entry. The list is rebuilt from scratch on every call,
			// so repeated calls do not duplicate entries.
			listAns.Add(new ListCallEvaluationAns{Id = 0,Ans = "Select one"});
			listAns.Add( new ListCallEvaluationAns { Id = 1,Ans = "Yes" });
			listAns.Add( new ListCallEvaluationAns { Id = 2,Ans = "No" });
			listAns.Add( new ListCallEvaluationAns { Id = 3,Ans = "Not Applicable" });

			return listAns;
		}
		public int checkEvalToday()
		{
			// Counts answers for the customer on the transaction day regardless of Active, so
			// deactivated answers are included.
			return Common.sOffline.Cast<CallEvaluationAnswers>().Where(ca => { return Convert.ToDateTime(ca.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.CustomerId == Common.intCustomerId; }).ToList().Count;
		}
		/// <summary>
		/// Reads NextCallEvalId from the first Config row for the current user and account, adds
		/// one, and stores it; for example, 7 becomes 8. If no row matches, latestData is null. The
		/// resulting exception is caught, rolled back and not rethrown.
		/// </summary>
		public void updateNextCALLEvalID (string strFieldNo)
		{
			trans = Common.sOffline.BeginTransaction ();
			try
			{
				var latestData = Common.sOffline.Cast<Config>().Where (ca => ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault ();
				var lFu = Common.sOffline.LoadAll<Config>().Where (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId).ToList ();

				var curNo = Convert.ToInt32 (latestData.NextCallEvalId);
				int nextId = curNo +1;
				latestData.NextCallEvalId = nextId;
				Common.sOffline.StoreObject(latestData, trans);
				trans.Commit();

				
			}
			catch
			{
				trans.Rollback();
			}
		}
		public void manipulateData(ObservableCollection<ListCallEvaluation> QuesAndAnsw)
		{
			trans = Common.sOffline.BeginTransaction ();

			var currentDate = DateTime.Now.Date;
			try {

				foreach (var aa in QuesAndAnsw) {
					// The existing answer is matched on customer, transaction day and question
					// without checking Active, so an inactive answer is found here and reactivated
					// below.
					var visitAns = Common.sOffline.Cast<CallEvaluationAnswers>().Where (ca => { if (ca.CustomerId == Common.intCustomerId) {
							if (Convert.ToDateTime (ca.Date).Date == Convert.ToDateTime (Common.strTransactionDate).Date) {
								return ca.QuestionId == aa.QuestionId;
							}
						} return false; }).FirstOrDefault ();

					// VisitDate is compared directly with midnight of the transaction date, so
					// only visits stored with no time part match here.
					var gvObj = Common.sOffline.Cast<GroupVisitDetail> ().Where (ca => { if (ca.OTNo == Common.intCustomerId) {
							if (ca.VisitDate == Convert.ToDateTime (Common.strTransactionDate).Date && ca.UserId == Common.UserId) {
								return ca.ZENVAROAccId == Common.ZENVAROAccId;
							}
						} return false; }).FirstOrDefault ();
					var uvObj = Common.sOffline.Cast<UnplannedVisitDetail> ().Where (ca => { if (ca.UnplannedOTNo == Common.intCustomerId) {
							if (ca.VisitDate == Convert.ToDateTime (Common.strTransactionDate).Date && ca.UserId == Common.UserId) {
								return ca.ZENVAROAccId == Common.ZENVAROAccId;
							}
						} return false; }).FirstOrDefault ();
					if (gvObj != null) {
						
						// A group visit sets the visit detail number only when it has no reason
						// (ReasonId 0 or null).
						if (gvObj.ReasonId == 0 || gvObj.ReasonId == null) {
							Common.isTotalAgreementSaved = true;
							Common.visitDetailNo = gvObj.VisitDetailNo;
						}
					}
					// An unplanned visit is checked second and overwrites whatever the group visit
					// set. If neither is found, Common.visitDetailNo keeps its earlier value.
					if ( uvObj != null) {
							Common.isTotalAgreementSaved = true;
							Common.visitDetailNo = uvObj.UnplannedVisitDetailNo;
					}
					if (visitAns != null) {
						visitAns.Answer = aa.Answer;
						visitAns.StartDateTime = aa.StartDateTime;
						visitAns.EndDateTime = aa.EndDateTime;
						visitAns.VisitDetailNo = Common.visitDetailNo;
						visitAns.Active = true;
						Common.sOffline.StoreObject (visitAns, trans);
						Common.chkUpdated = true;
					} else {
						visitAns = new CallEvaluationAnswers ();
						// CalEvalId is copied from the row, which is "0" when getCallEvaluation
						// found no stored answer.
						visitAns.CalEvalId = aa.CalEvalId;
						visitAns.CustomerId = Common.intCustomerId.ToString();
						visitAns.QuestionId = aa.QuestionId;
						visitAns.Answer = aa.Answer;
						visitAns.Date = Convert.ToDateTime (Common.strTransactionDate).Date;
						visitAns.UserId = Common.UserId;
						visitAns.Syncable = true;
						visitAns.Active = true;
						visitAns.StartDateTime = aa.StartDateTime;
						visitAns.EndDateTime = aa.EndDateTime;
						visitAns.VisitDetailNo = Common.visitDetailNo;
						visitAns.ZENVAROAccId = Common.ZENVAROAccId;

						Common.sOffline.StoreObject (visitAns, trans);
						Common.chkUpdated = false;
					}


				}
				trans.Commit ();
				

			}
			catch{
				trans.Rollback();
				throw;
			}
			QuesAndAnsw = null;
		}
		/// <summary>
		/// Uses the same lookups as manipulateData, but an existing answer is set inactive instead
		/// of being overwritten. When no answer exists, a new active one is inserted from the row.
		/// Exceptions are rolled back and not rethrown.
		/// </summary>
		public void DeletemanipulateData(ObservableCollection<ListCallEvaluation> QuesAndAnsw)
		{
			trans = Common.sOffline.BeginTransaction ();

			var currentDate = DateTime.Now.Date;
			try {

				foreach (var aa in QuesAndAnsw) {
					var visitAns = Common.sOffline.Cast<CallEvaluationAnswers>().Where (ca => { if (ca.CustomerId == Common.intCustomerId) {
							if (Convert.ToDateTime (ca.Date).Date == Convert.ToDateTime (Common.strTransactionDate).Date) {
								return ca.QuestionId == aa.QuestionId;
							}
						} return false; }).FirstOrDefault ();

					var gvObj = Common.sOffline.Cast<GroupVisitDetail> ().Where (ca => { if (ca.OTNo == Common.intCustomerId) {
							if (ca.VisitDate == Convert.ToDateTime (Common.strTransactionDate).Date && ca.UserId == Common.UserId) {
								return ca.ZENVAROAccId == Common.ZENVAROAccId;
							}
						} return false; }).FirstOrDefault ();
					var uvObj = Common.sOffline.Cast<UnplannedVisitDetail> ().Where (ca => { if (ca.UnplannedOTNo == Common.intCustomerId) {
							if (ca.VisitDate == Convert.ToDateTime (Common.strTransactionDate).Date && ca.UserId == Common.UserId) {
								return ca.ZENVAROAccId == Common.ZENVAROAccId;
							}
						} return false; }).FirstOrDefault ();
					if (gvObj != null) {

						if (gvObj.ReasonId == 0 || gvObj.ReasonId == null) {
							Common.isTotalAgreementSaved = true;
							Common.visitDetailNo = gvObj.VisitDetailNo;
						}
					}
					if ( uvObj != null) {
						Common.isTotalAgreementSaved = true;
						Common.visitDetailNo = uvObj.UnplannedVisitDetailNo;
					}
					if (visitAns != null) {
						visitAns.Active = false;
						Common.sOffline.StoreObject (visitAns, trans);
						Common.chkUpdated = true;
					} else {
						visitAns = new CallEvaluationAnswers ();
						visitAns.CalEvalId = aa.CalEvalId;
						visitAns.CustomerId = Common.intCustomerId.ToString();
						visitAns.QuestionId = aa.QuestionId;
						visitAns.Answer = aa.Answer;
						visitAns.Date = Convert.ToDateTime (Common.strTransactionDate).Date;
						visitAns.UserId = Common.UserId;
						visitAns.Syncable = true;
						visitAns.Active = true;
						visitAns.StartDateTime = aa.StartDateTime;
						visitAns.EndDateTime = aa.EndDateTime;
						visitAns.VisitDetailNo = Common.visitDetailNo;
						visitAns.ZENVAROAccId = Common.ZENVAROAccId;

						Common.sOffline.StoreObject (visitAns, trans);
						Common.chkUpdated = false;
					}


				}
				trans.Commit ();


			}
			catch{
				trans.Rollback();
			}
			QuesAndAnsw = null;
		}
		/// <summary>
		/// For each row with a real CalEvalId, loads the first stored answer with that id and
		/// deletes it through DeleteObjectBy on the "_CalEvalId" field. Rows with "" or "0" are
		/// skipped.
		/// </summary>
		public void deleteall( ObservableCollection<ListCallEvaluation> deletelist)
		{
			trans = Common.sOffline.BeginTransaction ();
			try
			{
				if (deletelist != null)
				{
					CallEvaluationAnswers ordList;
					foreach (var soc in deletelist)
					{
						ordList = new CallEvaluationAnswers();
						if (soc.CalEvalId != "" && soc.CalEvalId != "0")
						{
							ordList = Common.sOffline.Cast<CallEvaluationAnswers>().Where(cs => cs.CalEvalId == soc.CalEvalId).FirstOrDefault();
							Common.sOffline.DeleteObjectBy("_CalEvalId", ordList);
						}
					}
					ordList = null;
					deletelist = null;
				}
			}
			catch (Exception)
			{
				trans.Rollback();
			}
		}
		/// <summary>
		/// Sets IsTotalAgreementDone on every GroupVisitDetail for the current user, account,
		/// customer (OTNo) and transaction day, comparing only the date part. Errors are rolled
		/// back and not rethrown.
		/// </summary>
		public void updateVisitDetail()
		{
			trans = Common.sOffline.BeginTransaction ();
			try
			{
				var latestData = Common.sOffline.LoadAll<GroupVisitDetail>().Where (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.OTNo == Common.intCustomerId && Convert.ToDateTime (c.VisitDate).Date == Convert.ToDateTime (Common.strTransactionDate).Date).ToList ();
				foreach (var data in latestData)
				{
					data.IsTotalAgreementDone = true;

					Common.sOffline.StoreObject(data, trans);
				}
				trans.Commit();
			}
			catch
			{
				trans.Rollback();
			}
		}
		/// <summary>
		/// Does the same as updateVisitDetail for UnplannedVisitDetail rows, matching the customer
		/// on UnplannedOTNo.
		/// </summary>
		public void updateUnplannedVisitDetail()
		{
			trans = Common.sOffline.BeginTransaction ();
			try
			{
				var latestData = Common.sOffline.LoadAll<UnplannedVisitDetail>().Where (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime (c.VisitDate).Date == Convert.ToDateTime (Common.strTransactionDate).Date).ToList ();
				foreach (var data in latestData)
				{
					data.IsTotalAgreementDone = true;

					Common.sOffline.StoreObject(data, trans);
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
	/// One entry in the fixed answer list built by getCallEvaluationAns, where Id 0 is the "Select
	/// one" placeholder.
	/// </summary>
	public class ListCallEvaluationAns
	{
		public int Id{ get; set;}
		public string Ans{ get; set;}
	}


}
