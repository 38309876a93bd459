/*
 * Records the timing of an idea activity for the current customer's visit in the Siaqodb offline
 * store and marks the matching visit rows as done. Queries filter on Common.UserId and
 * Common.ZENVAROAccId, apart from the Config update also on the day part of
 * Common.strTransactionDate, and most also on Common.intCustomerId, so those shared values must be
 * set before any call. manipulateData creates or updates the IdeaDateTime row with its start time
 * and picks the visit detail number; updateIdeaEndTime later writes the end time onto that row,
 * and the two update...VisitDetail methods set IsIdeaDone on group or unplanned visit rows. Apart
 * from the Config counter update, each write method runs in one transaction that rolls back on any
 * exception.
 */
using System;
using System.Collections.ObjectModel;
using TORVANEX;
using System.Linq;
using Sqo;
using Sqo.Transactions;
using System.Collections.Generic;

namespace RalbeTo.ViewModel
{
    public class IdeasViewModel
    {
		/// <summary>
		/// Plain holder for an idea activity's ids, remark texts and start and end times.
		/// </summary>
		public class ListActivityIdeas
		{
    		public string BusinessDevId { get; set; }
    		public int activityId { get; set; }
    		public string CustomerId { get; set; }
    		public string Remark { get; set; }
    		public string OtherText { get; set; }
    		public DateTime StartDateTime { get; set; }
    		public DateTime EndDateTime { get; set; }
		}

		public class ListActivities
		{
    		public int Id { get; set; }
    		public string Activity { get; set; }
		}

		/// <summary>
		/// Shared result list: getTodayIdeaStatus clears and refills this same instance and returns
		/// it, so a caller keeping the returned reference sees its contents replaced on the next
		/// call.
		/// </summary>
		public ObservableCollection<ListIdeas> listIdea = new ObservableCollection<ListIdeas>();

        /// <summary>
        /// Reassigned at the start of each transactional method, so it only refers to the
        /// transaction begun by the latest call.
        /// </summary>
        ITransaction trans;
        SurveyMenuViewModel objSurvey;

        /// <summary>
        /// Counts active BusinessDevelopment rows for the current user, customer and account whose
        /// Date falls on the transaction day, comparing only the date part; 0 means none exist for
        /// that day.
        /// </summary>
        public int checkEvalToday()
        {
            int count = ((Siaqodb)Common.sOffline).Cast<BusinessDevelopment>().Where(bd => Convert.ToDateTime(bd.Date).Date == Convert.ToDateTime(Common.strTransactionDate).Date && bd.UserId == Common.UserId && bd.CustomerId == Common.intCustomerId && bd.ZENVAROAccId == Common.ZENVAROAccId && bd.Active == true).ToList().Count;
            return count;
        }

        /// <summary>
        /// Adds one to NextBusinessDevId on each Config row for the current user and account,
        /// storing each row directly without a transaction; an exception stops the loop and is
        /// caught and ignored, so rows already stored keep their increment.
        /// </summary>
        public void updateNextBusinessDevID(string strFieldNo)
        {
            try
            {
                IEnumerable<Config> IConfig = ((Siaqodb)Common.sOffline).LoadAll<Config>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId).ToList();

                foreach (Config oConfig in IConfig)
                {
                    oConfig.NextBusinessDevId++;
                    Common.sOffline.StoreObject(oConfig);
                }
            }
            catch { }
        }

        public void manipulateData(ObservableCollection<ListIdeas> listIdeas)
        {
			// One transaction covers every item, so a failure on any item rolls back the stores
			// made for all earlier items.
			trans = ((Siaqodb)Common.sOffline).BeginTransaction();
			try
			{
				foreach (ListIdeas bd in listIdeas)
				{
					// None of the three lookups depends on bd, so every iteration finds the same
					// rows and only bd.StartDateTime differs between items.
					IdeaDateTime ObjStartDateTime = ((Siaqodb)Common.sOffline).Cast<IdeaDateTime>().Where(ca => ca.OTNo == Common.intCustomerId && ca.UserId == Common.UserId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
					// This lookup and the next compare VisitDate directly with midnight of the
					// transaction day, while the IdeaDateTime lookup compares only the date part,
					// so a VisitDate of 10:30 on that day matches there but not here.
					GroupVisitDetail curGroupVisitDetail = ((Siaqodb)Common.sOffline).Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
					UnplannedVisitDetail curUnplannedVisitDetail = ((Siaqodb)Common.sOffline).Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
					// A group visit counts only when its ReasonId is null or 0; the unplanned
					// check runs afterwards, so when both rows exist the unplanned visit's number
					// wins. If neither applies, Common.isIdeaDone and Common.visitDetailNo keep
					// whatever values they already had.
					if (curGroupVisitDetail != null) { if (curGroupVisitDetail.ReasonId == null || curGroupVisitDetail.ReasonId == 0) { Common.isIdeaDone = true; Common.visitDetailNo = curGroupVisitDetail.VisitDetailNo; } }
					if (curUnplannedVisitDetail != null) { Common.isIdeaDone = true; Common.visitDetailNo = curUnplannedVisitDetail.UnplannedVisitDetailNo; }
					// An existing row for this customer and day is updated in place, overwriting
					// its start time and visit detail number; Active, Syncable and the account id
					// are set only when a new row is created.
					if (ObjStartDateTime != null)
					{
						ObjStartDateTime.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
						ObjStartDateTime.StartDateTime = bd.StartDateTime;
						ObjStartDateTime.UserId = Common.UserId;
						ObjStartDateTime.VisitDetailNo = Common.visitDetailNo;
						Common.sOffline.StoreObject(ObjStartDateTime, trans);
					}
					else
					{
						ObjStartDateTime = new IdeaDateTime();
						// The new row is keyed by the current customer, as is the lookup above.
						ObjStartDateTime.OTNo = Common.intCustomerId;
						ObjStartDateTime.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
						ObjStartDateTime.StartDateTime = bd.StartDateTime;
						ObjStartDateTime.UserId = Common.UserId;
						ObjStartDateTime.VisitDetailNo = Common.visitDetailNo;
						ObjStartDateTime.Active = true;
						ObjStartDateTime.Syncable = true;
						ObjStartDateTime.ZENVAROAccId = Common.ZENVAROAccId;
						Common.sOffline.StoreObject(ObjStartDateTime, trans);
					}
				}

				trans.Commit();
			}
			catch
			{
				trans.Rollback();
			}
			listIdeas = null;
        }

		public void updateIdeaEndTime()
		{
			trans = ((Siaqodb)Common.sOffline).BeginTransaction();
			try
			{
				// Updates every matching row, not just one; if manipulateData has not yet stored a
				// row for this customer and day the list is empty and the commit changes nothing.
				IEnumerable<IdeaDateTime> IEIdea = ((Siaqodb)Common.sOffline).LoadAll<IdeaDateTime>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();

				foreach (IdeaDateTime objCus in IEIdea)
				{
					// The end time comes from the shared Common.ideaEndDateTime, which must be set
					// before this call.
					objCus.EndDateTime = Common.ideaEndDateTime;
					Common.sOffline.StoreObject(objCus, trans);
				}

				trans.Commit();
			}
			catch
			{
				trans.Rollback();
			}

		}

		/// <summary>
		/// Filters by the OTNo argument rather than Common.intCustomerId, so it can report on any
		/// customer for the current user, account and transaction day.
		/// </summary>
		public ObservableCollection<ListIdeas> getTodayIdeaStatus(string OTNo)
		{
			listIdea.Clear();

			IEnumerable<IdeaDateTime> IEcIdea = ((Siaqodb)Common.sOffline).Cast<IdeaDateTime>().Where(c => c.UserId == Common.UserId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && c.OTNo == OTNo && c.ZENVAROAccId == Common.ZENVAROAccId);

			foreach (IdeaDateTime cIdea in IEcIdea)
			{
				IdeaDateTime curIdeaDateTime = ((Siaqodb)Common.sOffline).Cast<IdeaDateTime>().Where(ce => ce.UserId == Common.UserId && Convert.ToDateTime(ce.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ce.OTNo == OTNo && ce.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();

				ListIdeas ListIdea = new ListIdeas();

				// Only the visit detail number, start and end times, user and visit date are
				// copied into the returned row.
				ListIdea.VisitDetailNo = cIdea.VisitDetailNo;
				ListIdea.StartDateTime = cIdea.StartDateTime; 
				ListIdea.EndDateTime = cIdea.EndDateTime;
				ListIdea.UserId = cIdea.UserId;
				ListIdea.VisitDate = cIdea.VisitDate;

                listIdea.Add(ListIdea);
            }

            return listIdea;
        }

		public void updateIdeaDoneInVisitDetail()
		{
			trans = ((Siaqodb)Common.sOffline).BeginTransaction();
			try
			{
				// IsIdeaDone is stored only here and in updateUnplannedVisitDetail; manipulateData
				// sets just the in-memory Common.isIdeaDone.
				IEnumerable<GroupVisitDetail> IEGVisitDetail = ((Siaqodb)Common.sOffline).LoadAll<GroupVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();

				foreach (GroupVisitDetail objCus in IEGVisitDetail)
				{
					objCus.IsIdeaDone = true;
					Common.sOffline.StoreObject(objCus, trans);
				}

				trans.Commit();
			}
			catch
			{
				trans.Rollback();
			}

		}

		public void updateUnplannedVisitDetail()
		{
			trans = ((Siaqodb)Common.sOffline).BeginTransaction();
			try
			{
				// Unplanned rows are matched on UnplannedOTNo and compared by day, unlike the
				// exact VisitDate comparison used for them in manipulateData.
				IEnumerable<UnplannedVisitDetail> IEGVisitDetail = ((Siaqodb)Common.sOffline).LoadAll<UnplannedVisitDetail>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId && c.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).ToList();

				foreach (UnplannedVisitDetail objCus in IEGVisitDetail)
				{
					objCus.IsIdeaDone = true;
					Common.sOffline.StoreObject(objCus, trans);
				}

				trans.Commit();
			}
			catch
			{
				trans.Rollback();
			}

		}
    }
}
