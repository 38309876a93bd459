using System;
using System.Collections.ObjectModel;
using System.Linq;
using TORVANEX;
using SiaqodbSyncProvider;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// View model for the investments tab of Impact the Shopper. A saved row keeps its three flags
    /// as text: Other1 "ava" for in use, Other2 "yes" for new and Remark "yes" for repair. New and
    /// repair rows are stored as in progress, and the page shows them locked.
    /// </summary>
    public class InvestmentsViewModel
    {
        Sqo.Transactions.ITransaction trans;
        public ObservableCollection<InvestmentTypesSet> getitemss = new ObservableCollection<InvestmentTypesSet>();
        public ObservableCollection<ListSupplier> SupplierList = new ObservableCollection<ListSupplier>();
        Common cmn;
        SiaqodbOffline sof;

        public InvestmentsViewModel()
        {
            cmn = new Common();
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            sof = SyncFactory.GetInstance(SyncScopes.TORVANEX);
        }

        /// <summary>
        /// Fills getitemss with one row per active investment type, carrying today's saved flags
        /// and supplier for the current outlet. Types with nothing saved come back all false,
        /// supplier 0 and editable.
        /// </summary>
        public void getTodayInvestments()
        {
            getitemss.Clear();
            foreach (InvestmentTypes it in Common.sOffline.Cast<InvestmentTypes>().Where(t => t.Active == true))
            {
                OutletwiseInvestmentTypes saved = getTodayRow(it.Id);
                getitemss.Add(new InvestmentTypesSet
                {
                    investmentid = it.Id,
                    investmentname = it.Investment,
                    inUse = saved != null && saved.Other1 == "ava",
                    NewB = saved != null && saved.Other2 == "yes",
                    RepairB = saved != null && saved.Remark == "yes",
                    SupplierId = (saved != null && saved.SupplierId != null) ? saved.SupplierId : 0,
                    editable = saved == null || !saved.InProgress
                });
            }
        }

        /// <summary>
        /// Rebuilds SupplierList: "Select One" with OriginalId 0 first, then the active suppliers.
        /// Id is the position in the list, OriginalId the supplier's own id.
        /// </summary>
        public ObservableCollection<ListSupplier> getSupplierList()
        {
            SupplierList.Clear();
            SupplierList.Add(new ListSupplier { Id = 0, Supplier = "Select One", OriginalId = 0 });
            int index = 1;
            foreach (Supplier s in Common.sOffline.Cast<Supplier>().Where(s => s.Active == true && s.Deleted != true))
            {
                SupplierList.Add(new ListSupplier { Id = index, Supplier = s.Name, OriginalId = s.Id });
                index++;
            }
            return SupplierList;
        }

        /// <summary>
        /// Saves the summary rows for the current outlet in one transaction. Today's row for the
        /// same investment type is updated; otherwise a new row gets InvestmentSaveId. Returns
        /// "Success", "No Data" for an empty list, or the error text after a rollback.
        /// </summary>
        public string InvestmentsSave(ObservableCollection<InvestmentTypesSummary> summary)
        {
            if (summary == null || summary.Count == 0)
            {
                return "No Data";
            }
            trans = Common.sOffline.BeginTransaction();
            try
            {
                Common.chkInvUpdated = false;
                // The call's own visit: today's planned visit of the outlet, else its unplanned visit.
                GroupVisitDetail planned = Common.sOffline.Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                UnplannedVisitDetail unplanned = Common.sOffline.Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                Common.visitDetailNo = planned != null ? planned.VisitDetailNo : unplanned?.UnplannedVisitDetailNo;
                foreach (InvestmentTypesSummary item in summary)
                {
                    OutletwiseInvestmentTypes inv = getTodayRow(item.investmentid);
                    if (inv != null)
                    {
                        Common.chkInvUpdated = true;
                    }
                    else
                    {
                        inv = new OutletwiseInvestmentTypes();
                        inv.InvestmentId = item.InvestmentSaveId;
                        inv.OTNo = Common.intCustomerId;
                        inv.InvestmentTypeId = item.investmentid;
                        inv.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        inv.SyncVisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        inv.UserId = Common.UserId;
                        inv.ZENVAROAccId = Common.ZENVAROAccId;
                    }
                    inv.Other1 = item.Available;
                    inv.Other2 = item.New;
                    inv.Remark = item.Repair;
                    inv.SupplierId = item.finalSuppId;
                    inv.VisitDetailNo = Common.visitDetailNo;
                    inv.StartDateTime = Common.InvStartDateTime;
                    inv.EndDateTime = Common.InvEndDateTime;
                    inv.Syncable = true;
                    inv.Active = true;
                    inv.Deleted = false;
                    // A new or repair order stays open, so the row is locked on later visits.
                    inv.InProgress = item.New == "yes" || item.Repair == "yes";
                    Common.sOffline.StoreObject(inv, trans);
                }
                trans.Commit();
                return "Success";
            }
            catch (Exception ex)
            {
                trans.Rollback();
                return ex.Message;
            }
        }

        /// <summary>
        /// Adds one to NextInvestmentNo on every Config row of the user and account. strFieldNo is
        /// not used, and failures are swallowed.
        /// </summary>
        public void updateNextInvestmentID(string strFieldNo)
        {
            try
            {
                var config = Common.sOffline.LoadAll<Config>().Where
                    (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId).ToList<Config>();

                foreach (Config uni in config)
                {
                    uni.NextInvestmentNo = uni.NextInvestmentNo + 1;
                    Common.sOffline.StoreObject(uni);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Today's non-deleted row of this investment type for the current outlet, user and
        /// account, or null.
        /// </summary>
        OutletwiseInvestmentTypes getTodayRow(int investmentTypeId)
        {
            return Common.sOffline.Cast<OutletwiseInvestmentTypes>().Where(o => o.OTNo == Common.intCustomerId && o.InvestmentTypeId == investmentTypeId && Convert.ToDateTime(o.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && o.UserId == Common.UserId && o.ZENVAROAccId == Common.ZENVAROAccId && o.Deleted == false).FirstOrDefault();
        }
    }
}
