/*
 * Reads and writes AMRemark records in the Siaqodb offline store, filtered by the user,
 * transaction date and account held in static Common fields. The constructor sets Common.sOffline
 * and the instance field sof from SyncFactory for the TORVANEX scope. All methods then work
 * through Common.sOffline, so a view model must be built before that static store is used.
 * manipulateData upserts remarks in one transaction, updateNextAMRemarkID advances NextRemarkId on
 * matching Config rows, and checkStatusToday and getTodayStatus count or list the day's remarks.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using TORVANEX;
namespace RalbeTo.ViewModel
{
	public class AMRemarkViewModel
	{
		Sqo.Transactions.ITransaction trans;
		/// <summary>
		/// The same collection is cleared and refilled by each getTodayStatus call, so a caller
		/// holding the returned instance sees it change on the next call.
		/// </summary>
		public ObservableCollection<ListAMRemark> listAMreamrk = new ObservableCollection<ListAMRemark>();
		Common cmn;
		SiaqodbSyncProvider.SiaqodbOffline sof;
		public AMRemarkViewModel ()
		{
			cmn = new Common();
			// Sets the shared static store that every method here, and CallEvaluationViewModel,
			// reads through Common.sOffline.
			Common.sOffline= SyncFactory.GetInstance(SyncScopes.TORVANEX);
			sof= SyncFactory.GetInstance(SyncScopes.TORVANEX);
		}
		/// <summary>
		/// Upserts a remark for each item within one transaction. Any exception rolls back the
		/// whole batch and is thrown on to the caller.
		/// </summary>
		public void manipulateData(ObservableCollection<ListAMRemark> remark)
		{
			trans = Common.sOffline.BeginTransaction();

			var currentDate = DateTime.Now.Date;
			try {

				foreach (var i in remark) {
					// An existing record is matched on user, transaction date and the account in
					// Common.ZENVAROAccId, not i.ZENVAROAccId. Several items therefore all update the same
					// record.
					var f2fRemark = Common.sOffline.Cast<AMRemark>().Where (ca => { if (ca.UserId == Common.UserId) { if (Convert.ToDateTime (ca.VisitDate).Date == Convert.ToDateTime (Common.strTransactionDate).Date) {
								return ca.ZENVAROAccId == Common.ZENVAROAccId;
							}
						} return false; }).FirstOrDefault ();
					if (f2fRemark != null) {
						f2fRemark.Remark = i.Remark;
						Common.sOffline.StoreObject (f2fRemark, trans);
						// Common.chkUpdated ends up reflecting only the last item in the batch:
						// true if it updated an existing record, false if it inserted one.
						Common.chkUpdated = true;
					} else {
						f2fRemark = new AMRemark ();
						// RemarkId is taken from Common.amRemarkId as it stands, and nothing in
						// this loop changes it, so every insert within one call gets the same
						// value.
						f2fRemark.RemarkId = Common.amRemarkId;
						f2fRemark.VisitDate = Convert.ToDateTime (Common.strTransactionDate).Date;
						f2fRemark.UserId = Common.UserId;
						f2fRemark.Remark = i.Remark;
						f2fRemark.ZENVAROAccId = i.ZENVAROAccId;
						Common.sOffline.StoreObject (f2fRemark, trans);
						Common.chkUpdated = false;
					}
				}

				trans.Commit ();


			} catch {
				trans.Rollback ();
				throw;
			}
			remark = null;


		}
		/// <summary>
		/// Adds one to NextRemarkId on each Config row for the current user and account, committing
		/// them together. For example, 7 becomes 8. On an exception the transaction is rolled back
		/// and not rethrown, unlike manipulateData.
		/// </summary>
		public void updateNextAMRemarkID (string strFieldNo)
		{
			trans = Common.sOffline.BeginTransaction ();
			try
			{
				var latestData = Common.sOffline.LoadAll<Config>().Where (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId).ToList ();
				foreach (var data in latestData)
				{
					data.NextRemarkId = data.NextRemarkId + 1;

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
		/// Counts remarks for the current user and account whose VisitDate falls on the same
		/// calendar day as Common.strTransactionDate. The time of day is ignored on both sides.
		/// </summary>
		public int checkStatusToday()
		{
			return Common.sOffline.Cast<AMRemark>().Where(gvs => { return Convert.ToDateTime(gvs.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && gvs.UserId == Common.UserId && gvs.ZENVAROAccId == Common.ZENVAROAccId; }).ToList().Count;
		}
		public ObservableCollection<ListAMRemark> getTodayStatus()
		{
			listAMreamrk.Clear();
		

			// The query is lazy and is evaluated when the foreach below enumerates it.
			var listQA = Common.sOffline.Cast<AMRemark>().Where (c => { if (c.UserId == Common.UserId) { if (Convert.ToDateTime (c.VisitDate).Date == Convert.ToDateTime (Common.strTransactionDate).Date) {
						return c.ZENVAROAccId == Common.ZENVAROAccId;
					}
				} return false; });

			var currentDate = DateTime.Now.Date;
			foreach(var item in listQA)
			{
			

				var itemCe = Common.sOffline.Cast<AMRemark>().Where (ce => { if (ce.UserId == Common.UserId) { if (Convert.ToDateTime (ce.VisitDate).Date == Convert.ToDateTime (Common.strTransactionDate).Date) {
							return ce.ZENVAROAccId == Common.ZENVAROAccId;
						}
					} return false; }).FirstOrDefault ();
				var lce = new ListAMRemark();
				lce.RemarkId = item.RemarkId;
				lce.VisitDate = item.VisitDate;
				lce.UserId = item.UserId;
				lce.Remark = item.Remark;
				lce.ZENVAROAccId =item.ZENVAROAccId;


				listAMreamrk.Add (lce);
			}


			return listAMreamrk;
		}
	}

	/// <summary>
	/// Plain copy of an AMRemark's fields, used both as input to manipulateData and as the rows
	/// returned by getTodayStatus.
	/// </summary>
	public class ListAMRemark 
	{
		public string RemarkId{ get; set;}
		public string Remark{ get; set;}
		public DateTime VisitDate { get; set;}
		public string UserId{get;set;}
		public int ZENVAROAccId{get;set;}

	}
}
