/*
 * Builds the stock-check, current-sale and credit-evaluation screens from the offline store in
 * Common.sOffline, and writes what the user enters back to it. Read methods join each active
 * ItemMaster with that item's StockCheck, CustomerWiseCurrentSale or CreditEvaluation record for
 * Common.intCustomerId on the day in Common.strTransactionDate. They turn each item into a display
 * row, using a default quantity when no record exists. StockSave and CreditEvalSave take those
 * rows back, update or insert records inside one transaction, and set Common flags such as
 * chkUpdated, visitDetailNo and the saved flags. The visit-detail update methods then mark the
 * matching planned or unplanned visits as done for the same user, account, customer and date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TORVANEX;
using Xamarin.Forms;
using System.IO;

namespace RalbeTo.ViewModel
{
    /// <summary>
    /// Holds the collections that pages bind to. Most read methods clear and refill their own field
    /// and return it, so a bound page keeps the same instance. The budget-group and item-master
    /// loaders only append.
    /// </summary>
    class StockCheckViewModel
    {
#region for OVT
        /// <summary>
        /// Active budget groups appended by getbudgetgroups. The list is not cleared first, so each
        /// call adds the groups again.
        /// </summary>
        public ObservableCollection<BudgetGroup> bg = new ObservableCollection<BudgetGroup>();
        /// <summary>
        /// Active budget groups appended and returned by getbudgetgroupsid. Like bg, it grows on
        /// every call.
        /// </summary>
        public ObservableCollection<BudgetGroup> Bid = new ObservableCollection<BudgetGroup>();
        /// <summary>
        /// Budget copies of active groups built by getbudgetgroups1. Repeated calls append more
        /// copies.
        /// </summary>
        public ObservableCollection<Budget> bg1 = new ObservableCollection<Budget>();
        /// <summary>
        /// Active items appended by getItemMaster, ordered by Sequence and then Name.
        /// </summary>
        public ObservableCollection<ItemMaster> imm = new ObservableCollection<ItemMaster>();
        /// <summary>
        /// StockSets rows cleared and refilled by getTodayStocks. getTodayStock returns its own new
        /// list of StockSet and leaves this field alone.
        /// </summary>
        public ObservableCollection<StockSets> getitemss = new ObservableCollection<StockSets>();
        /// <summary>
        /// Rows for the summary detail, cleared and refilled by getTodayStocksummary. A missing
        /// record gives Qty 0 here.
        /// </summary>
        public ObservableCollection<StockSetsummary> getitemssummary = new ObservableCollection<StockSetsummary>();
        /// <summary>
        /// Item ids already saved for the customer and day, rebuilt by getPreviousSelection and
        /// read by StockSave.
        /// </summary>
        public ObservableCollection<StockSetsummary> listPreviousSelection = new ObservableCollection<StockSetsummary>();
        public ObservableCollection<CurrentSale> listCurrentSale = new ObservableCollection<CurrentSale>();
        /// <summary>
        /// CreditEval rows cleared and refilled by getTodayCreditEval.
        /// </summary>
        public ObservableCollection<CreditEval> getCredititems = new ObservableCollection<CreditEval>();
        /// <summary>
        /// Shared by every save and update method. Each one begins a fresh transaction on entry,
        /// then commits it or rolls it back before returning.
        /// </summary>
        Sqo.Transactions.ITransaction trans;
        #region StockCheck

        //Get BudgetGroup
        public void getbudgetgroups()
        {
            // Cast over the store lists every stored BudgetGroup; the filter keeps only those with
            // Active equal to true.
            foreach (BudgetGroup bc in Common.sOffline.Cast<BudgetGroup>().Where(b => b.Active == true))
            {
                bg.Add(bc);
            }
        }

        /// <summary>
        /// Same filter as getbudgetgroups, but fills Bid and returns it so the caller can bind
        /// directly.
        /// </summary>
        public ObservableCollection<BudgetGroup> getbudgetgroupsid()
        {
            foreach (BudgetGroup bc in Common.sOffline.Cast<BudgetGroup>().Where(b => b.Active == true))
            {
                Bid.Add(bc);
            }

            return Bid;
        }

        public ObservableCollection<Budget> getbudgetgroups1()
        {
            foreach (BudgetGroup bc in Common.sOffline.Cast<BudgetGroup>().Where(b => b.Active == true))
            {
                // Convert.ToBoolean on Active always yields true here, because the filter only
                // lets active groups through.
                bg1.Add(new Budget
                {
                    Description = bc.Description,
                    Active = Convert.ToBoolean(bc.Active),
                    Code = bc.Code,
                    Picture = bc.Picture
                });

            }

            return bg1;

        }

        //Get ItemMaster

        public void getItemMaster()
        {
            // Sequence is the main sort key and Name breaks ties, so items with equal Sequence
            // appear alphabetically.
            foreach (ItemMaster im in Common.sOffline.Cast<ItemMaster>().Where(im => im.Active == true).OrderBy(im => im.Sequence).ThenBy(im => im.Name))
            {
                imm.Add(im);
            }
           
        }

        //Get TodayStock
        public ObservableCollection<StockSet> getTodayStock(int id)
        {
            // Only active items of the given budget group are taken, in store order. The query is
            // deferred and runs when the foreach enumerates it.
            var project = from im in Common.sOffline.Cast<ItemMaster>()
                          where im.Active == true && im.BudgetGroupId == id
                          select im;
            // A new local list is returned on every call, so it is not the getitemss field and
            // earlier results are not affected.
            ObservableCollection<StockSet> getitemss = new ObservableCollection<StockSet>();
            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            getitemss.Clear();
            foreach (ItemMaster i in project)
            {
                // Finds the item's stock check for this customer on the transaction date,
                // comparing date parts only. The account is not part of the match, and the store
                // is scanned again for each item.
                var list = from sc in Common.sOffline.Cast<StockCheck>() where sc.CustomerId == customer && Convert.ToDateTime(sc.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && sc.ItemMasterId == i.Id select sc;
                var list1 = list.FirstOrDefault();

                StockSet addItem = new StockSet();
                // Brand holds the budget group id as text, for example id 3 gives "3".
                addItem.Brand = id.ToString();
                addItem.itemid = i.Id;
                addItem.itemname = i.ERPItemCode;
                addItem.volume = Convert.ToInt32(i.StdVolume);
                // The raw picture bytes are passed as they are, unlike the summary methods, which
                // wrap them in an ImageSource.
                addItem.ItemPic = i.Picture;
                
                // With a record, its quantity and in-use flag are shown. Without one, Qty -1 marks
                // that nothing was counted that day.
                if (list1 != null)
                {
                    addItem.Qty = Convert.ToDouble(list1.Qty);
                    addItem.inUse = list1.InUse;
                }
                else
                {
                    addItem.Qty = -1;
                    addItem.inUse = false;
                }

                getitemss.Add(addItem);
            }
            return getitemss;
        }

        //get stock for summary page
        public ObservableCollection<StockSets> getTodayStocks()
        {
            // Items are ranked by the first two letters of ERPItemCode, then by Sequence and Name.
            // For example, "GL10" ranks "3" and any unlisted prefix ranks "7". The ranks are
            // one-digit strings, so text order matches numeric order.
            var momo =
                from im in Common.sOffline.Cast<ItemMaster>()
                where im.Active == true
                orderby
  im.ERPItemCode.StartsWith("DH") ? "1" :
   im.ERPItemCode.StartsWith("BH") ? "2" :
   im.ERPItemCode.StartsWith("GL") ? "3" :
   im.ERPItemCode.StartsWith("BL") ? "4" :
   im.ERPItemCode.StartsWith("CP") ? "5" :
   im.ERPItemCode.StartsWith("TR") ? "6" :
   "7",
                  im.Sequence,
                  im.Name
                select
                new { Id = im.Id, ERPItemCode = im.ERPItemCode, Active = im.Active, Sequence = im.Sequence, StdVolume = im.StdVolume, Picture = im.Picture, BudgetGroupId = im.BudgetGroupId, Unit = im.Unit };
            var l = momo.ToList();
            // Distinct on the anonymous type compares every property. Picture is a byte array and
            // is compared by reference, so only rows with identical values and the same array
            // instance collapse.
            var distinct = l.Distinct();



            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            // The field is cleared, not replaced, so a page bound to getitemss sees the new rows
            // in place.
            getitemss.Clear();


            foreach (var i in distinct)
            {
                var list = from sc in Common.sOffline.Cast<StockCheck>() where sc.CustomerId == customer && Convert.ToDateTime(sc.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && sc.ItemMasterId == i.Id select sc;
                var list1 = list.FirstOrDefault();
                // The stream factory runs when the image loads, not here. Each load gets a new
                // MemoryStream over the captured bytes, and a null Picture only fails at that
                // point.
                Xamarin.Forms.ImageSource ItemPic = Xamarin.Forms.ImageSource.FromStream(() => { return new MemoryStream(i.Picture); });

                StockSets addItem = new StockSets();
                addItem.itemid = i.Id;
                addItem.itemname = i.ERPItemCode;
                addItem.volume = Convert.ToInt32(i.StdVolume);
                addItem.ItemPic = ItemPic;
                if (list1 != null)
                {
                    addItem.Qty = Convert.ToDouble(list1.Qty);
                    addItem.inUse = list1.InUse;
                }
                else
                {
                    // -1 is the not-counted marker. StockSave only treats a quantity above -1 as
                    // an entered count.
                    addItem.Qty = -1;
                    addItem.inUse = false;
                }

                getitemss.Add(addItem);
            }
            return getitemss;

        }

        //get stock for summary detail

        public ObservableCollection<StockSetsummary> getTodayStocksummary()
        {
            // Only Sequence and Name order this list, without the prefix ranks used by
            // getTodayStocks, so the two screens can list items in different orders.
            var momo =
                from im in Common.sOffline.Cast<ItemMaster>()
                where im.Active == true
                orderby
                  im.Sequence,
                  im.Name
                select
                new { Id = im.Id, ERPItemCode = im.ERPItemCode, Active = im.Active, Sequence = im.Sequence, StdVolume = im.StdVolume, Picture = im.Picture, BudgetGroupId = im.BudgetGroupId, Unit = im.Unit };
            var l = momo.ToList();
            var distinct = l.Distinct();
            



            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            getitemssummary.Clear();


            foreach (var i in distinct)
            {
                var list = from sc in Common.sOffline.Cast<StockCheck>() where sc.CustomerId == customer && Convert.ToDateTime(sc.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && sc.ItemMasterId == i.Id select sc;
                var list1 = list.FirstOrDefault();
                Xamarin.Forms.ImageSource ItemPic = Xamarin.Forms.ImageSource.FromStream(() => { return new MemoryStream(i.Picture); });

                StockSetsummary addItem = new StockSetsummary();
                addItem.itemid = i.Id;
                addItem.itemname = i.ERPItemCode;
                addItem.volume = Convert.ToInt32(i.StdVolume);
                addItem.ItemPic = ItemPic;
                if (list1 != null)
                {
                    addItem.Qty = Convert.ToDouble(list1.Qty);
                    addItem.inUse = list1.InUse;
                }
                else
                {
                    // Missing records default to 0 here. For example, a row left at 0 with inUse
                    // false and no record is skipped by StockSave, because a new record needs
                    // inUse true.
                    addItem.Qty = 0;
                    addItem.inUse = false;
                }

                getitemssummary.Add(addItem);
            }
            return getitemssummary;
        }

        //Save Stock
        public string StockSave(ObservableCollection<StockSetsummary> s)
        {
            // Every StoreObject below joins this transaction, so the deselection zeroing and the
            // per-row writes commit or roll back together.
            trans = Common.sOffline.BeginTransaction();
            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            // HH gives a 24-hour clock while tt adds the AM/PM designator. For example, 14:05:09
            // formats as "14:05:09 PM".
            string checkedTime = string.Format("{0:HH:mm:ss tt}", DateTime.Now);
            int strcheck = 0;
            string[] posProperties = new[] { "_CustomerId", "_ItemMasterId", "_StockCheckDate" };


            try
            {
                // Loads the item ids already stored for this customer and date, from any account.
                // Duplicate records give duplicate ids.
                ObservableCollection<StockSetsummary> pID = getPreviousSelection(Common.intCustomerId, Common.strTransactionDate);
                ObservableCollection<SelectedProductsStock> stockPendingToChange = new ObservableCollection<SelectedProductsStock>();
                ObservableCollection<SelectedProductsStock> newSetOfItemsToBeAdded = new ObservableCollection<SelectedProductsStock>();
                int prevCount = pID.Count;
                // Compares every previously saved id with every submitted row. With p previous ids
                // and n rows, there are p × n pairs.
                foreach (StockSetsummary stock1 in pID)
                {
                    foreach (StockSetsummary stock2 in s)
                    {
                        // ObservableCollection uses reference equality, so this only skips the
                        // comparison when the caller passed listPreviousSelection itself as s.
                        if (!(pID.Equals(s)))
                        {
                            // When counts differ and the ids match, nothing is collected. Across
                            // all branches, a pair is collected only when its two ids differ,
                            // whether the counts match or not.
                            if (pID.Count != s.Count && stock1.itemid == stock2.itemid)
                            {

                            }
                            else
                            {
                                if (pID.Count != s.Count && stock1.itemid != stock2.itemid)
                                {
                                    newSetOfItemsToBeAdded.Add(new SelectedProductsStock { ItemMastertId = stock2.itemid });
                                    stockPendingToChange.Add(new SelectedProductsStock { ItemMastertId = stock1.itemid });
                                    continue;
                                }
                                else
                                {
                                    
                                        if (pID.Count == s.Count && stock1.itemid != stock2.itemid)
                                        {
                                            newSetOfItemsToBeAdded.Add(new SelectedProductsStock { ItemMastertId = stock2.itemid });
                                            stockPendingToChange.Add(new SelectedProductsStock { ItemMastertId = stock1.itemid }); 
                                        continue;
                                        }

                                }

                            }
                        }
                    }

                }

                
                // StockItemsComparer removes duplicate ids that the nested loop collected many times.
                var newlySelected = newSetOfItemsToBeAdded.Distinct(new StockItemsComparer()).Select(t=>t.ItemMastertId).ToList();
                // Collapses the repeated previous ids gathered by the pair loop into one list of
                // distinct ids.
                var newlySelecteinsNoStock = stockPendingToChange.Distinct(new StockItemsComparer()).Select(p=>p.ItemMastertId).ToList();
                List<int> pIDs = s.Select(p => p.itemid).ToList();

                // Keeps the previous ids that are no longer submitted. For example, previous
                // {1,2,3} and submitted {2,3} collect pending {1,2,3}; removing {2,3} leaves {1}.
                // With an empty s the inner loop never runs, so nothing is removed.
                var setOfunselectedItems = newlySelecteinsNoStock.Except(pIDs);
                if (setOfunselectedItems.Count() > 0)
                {
                    foreach (var pI in setOfunselectedItems)
                    {
                        // Both branches run the same query and the same zeroing, so
                        // Common.NewCustomer does not change what gets written.
                        if (Common.NewCustomer)
                        {
                            // Unlike the other lookups, this one also filters on ZENVAROAccId, so
                            // records saved under another account are not zeroed.
                            IList<StockCheck> list = Common.sOffline.LoadAll<StockCheck>().Where(ct => ct.CustomerId == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ItemMasterId == pI).ToList();
                            if (list != null)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    // A dropped item's record is kept with quantity 0 and new
                                    // start and end times. InUse and Syncable keep their stored
                                    // values.
                                    list[i].Qty = 0;
                                    list[i].StartDateTime = Common.stockCheckStartDateTime;
                                    list[i].EndDateTime = Common.stockCheckEndDateTime;

                                    Common.sOffline.StoreObject(list[i], trans);
                                    Common.chkUpdated = true;
                                }
                            }
                        }
                        else
                        {
                            // Matches customer, account, transaction date and item id, then zeroes
                            // each match in the shared transaction.
                            IList<StockCheck> list = Common.sOffline.LoadAll<StockCheck>().Where(ct => ct.CustomerId == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ItemMasterId == pI).ToList();
                            if(list != null)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    list[i].Qty = 0;
                                    list[i].StartDateTime = Common.stockCheckStartDateTime;
                                    list[i].EndDateTime = Common.stockCheckEndDateTime;

                                    Common.sOffline.StoreObject(list[i], trans);
                                    Common.chkUpdated = true;
                                }
                            }
                            
                        }
                    }
                }
                
                // An empty submission skips the write loop, leaving only any zeroing above to
                // commit.
                if (s.Count > 0)
                {
                       
                    foreach (StockSetsummary stk in s)
                    {
                        // Looks for the item's existing record on the transaction date for this
                        // customer. The account is not part of the match.
                        var list = Common.sOffline.Cast<StockCheck>().Where(sc => sc.CustomerId == customer && Convert.ToDateTime(sc.StockCheckDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && sc.ItemMasterId == stk.itemid).FirstOrDefault();

                        // Unlike the .Date comparisons elsewhere, VisitDate is compared as is
                        // against the midnight transaction date. A stored VisitDate with a time of
                        // day does not match.
                        var list2 = Common.sOffline.Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                        var list3 = Common.sOffline.Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();

                        if (list2 != null)
                        {
                            Common.isStockcheckSaved = true;
                            Common.visitDetailNo = list2.VisitDetailNo;
                        }
                        // The unplanned visit is checked second, so when both visits exist its
                        // number wins. When neither exists, Common.visitDetailNo keeps its earlier
                        // value.
                        if (list3 != null)
                        {
                            Common.isStockcheckSaved = true;
                            Common.visitDetailNo = list3.UnplannedVisitDetailNo;
                        }



                        if (list != null)
                        {
                            // A row counts as entered when Qty is above -1 and inUse is true.
                            // Otherwise the existing record is still rewritten, but marked not in
                            // use.
                            if (stk.Qty > -1 && stk.inUse == true)
                            {
                                list.Qty = stk.Qty;
                                list.InUse = stk.inUse;
                                list.Syncable = true;
                                list.StartDateTime = Common.stockCheckStartDateTime;
                                list.EndDateTime = Common.stockCheckEndDateTime;

                                Common.sOffline.StoreObject(list, trans);
                                Common.chkUpdated = true;
                                strcheck = strcheck + 1;
                                continue;

                            }
                            else
                            {
                                // Qty is copied as given, so an untouched -1 row from
                                // getTodayStocks stores -1 with InUse false.
                                list.Qty = stk.Qty;
                                list.InUse = false;
                                list.Syncable = true;
                                list.StartDateTime = Common.stockCheckStartDateTime;
                                list.EndDateTime = Common.stockCheckEndDateTime;

                                Common.sOffline.StoreObject(list, trans);
                                Common.chkUpdated = true;
                                strcheck = strcheck + 1;
                                continue;
                            }
                        }
                        else
                         {
                              // No record is created for rows that are not in use or not counted.
                              // Those rows leave strcheck unchanged.
                              if (stk.Qty > -1 && stk.inUse == true)
                               {
                                    StockCheck stockcheck = new StockCheck();
                                    stockcheck.CustomerId = customer;
                                    // Ids not known on the device are stored as 0 and
                                    // VisitHeaderNo as a single space. The visit number comes from
                                    // Common.visitDetailNo as set above.
                                    stockcheck.DistributionCenterId = 0;
                                    stockcheck.AreaSalesManagerAccId = 0;
                                    stockcheck.AreaSalesManagerId = 0;
                                    stockcheck.ItemMasterId = stk.itemid;
                                    stockcheck.Qty = stk.Qty;
                                    stockcheck.InUse = stk.inUse;
                                    stockcheck.VisitHeaderNo = " ";
                                    stockcheck.SalesRepId = 0;
                                    stockcheck.SalesRepAccId = 0;
                                    stockcheck.StockCheckDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                                    stockcheck.CheckedTime = checkedTime;
                                    stockcheck.UserId = Common.UserId;
                                    stockcheck.Syncable = true;
                                    stockcheck.StartDateTime = Common.stockCheckStartDateTime;
                                    stockcheck.EndDateTime = Common.stockCheckEndDateTime;
                                    stockcheck.VisitDetailNo = Common.visitDetailNo;
                                    stockcheck.ZENVAROAccId = Common.ZENVAROAccId;

                                    Common.sOffline.StoreObject(stockcheck, trans);
                                    // An insert sets chkUpdated to false while an update sets it
                                    // to true. Whichever write in s comes last decides the final
                                    // value.
                                    Common.chkUpdated = false;
                                    strcheck = strcheck + 1;
                                    continue;

                               }


                         }
                        
                    }

                   
                }

                // Both outcomes commit. "No Data" means no submitted row was written, though any
                // deselection zeroing is still committed.
                if (strcheck > 0)
                {
                    trans.Commit();
                    return "Successfully Saved";
                }
                else
                {
                    trans.Commit();
                    return "No Data";
                }
            }

            catch
            {
                // Any exception undoes every write made in this call, and the caller only receives
                // "Failed".
                trans.Rollback();
                return "Failed";

            }

        }
        /// <summary>
        /// Returns the shared listPreviousSelection, rebuilt in place. Only itemid is filled in
        /// each entry. Matching ignores ZENVAROAccId.
        /// </summary>
        public ObservableCollection<StockSetsummary> getPreviousSelection(string OutletNo, string dateTime)
        {
            var sql = from sc in Common.sOffline.Cast<StockCheck>() where sc.CustomerId == OutletNo && Convert.ToDateTime(sc.StockCheckDate).Date == Convert.ToDateTime(dateTime).Date select new {ItemMasterId = sc.ItemMasterId, CustomerId = sc.CustomerId,ZENVAROAccId = sc.ZENVAROAccId };
            listPreviousSelection.Clear();
            foreach(var item in sql)
            {
                // Only itemid is filled in. An item with several records that day is listed once
                // per record.
                listPreviousSelection.Add(new StockSetsummary { itemid = item.ItemMasterId });
            }
            var cc = listPreviousSelection.Count;
            return listPreviousSelection;
        }
        #endregion

        #region UpdateVisitDetailAfterStockCheck

        /// <summary>
        /// Marks stock check as done on the user's planned visits for this customer and transaction
        /// date, under the current account.
        /// </summary>
        public void updateVisitDetailAfterStockCheck()
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {
                
                var project = from u in Common.sOffline.LoadAll<GroupVisitDetail>()
                              where u.UserId == Common.UserId && u.ZENVAROAccId == Common.ZENVAROAccId && u.OTNo == Common.intCustomerId && Convert.ToDateTime(u.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                              select u;
                // Materialised first so the store is not being enumerated while objects are stored
                // back into it.
                var projectList = project.ToList();
                
                foreach (GroupVisitDetail group in projectList)
                {
                    group.IsStockCheckDone = true;
                    
                        Common.sOffline.StoreObject(group, trans);
                   

                }
                trans.Commit();
            }
            catch
            {
                // A failure is rolled back without being reported, so the caller cannot tell
                // whether the flag was saved.
                trans.Rollback();
            }

        }

        /// <summary>
        /// Same as updateVisitDetailAfterStockCheck, but for unplanned visits, matched on
        /// UnplannedOTNo.
        /// </summary>
        public void updateUnplannedVisitDetailAfterStockCheck()
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {

                var project = from u in Common.sOffline.LoadAll<UnplannedVisitDetail>()
                              where u.UserId == Common.UserId && u.ZENVAROAccId == Common.ZENVAROAccId && u.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(u.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                              select u;
                var projectList = project.ToList();

                foreach (UnplannedVisitDetail group in projectList)
                {
                    group.IsStockCheckDone = true;

                    Common.sOffline.StoreObject(group, trans);


                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }

        }

        #endregion
        #region Current Sale

        public ObservableCollection<CurrentSale> getCurrentSale()
        {
            // Uses the same prefix ranking as getTodayStocks, so the current-sale list lines up
            // with the stock summary order.
            var momo =
                from im in Common.sOffline.Cast<ItemMaster>()
                where im.Active == true
                orderby
  im.ERPItemCode.StartsWith("DH") ? "1" :
   im.ERPItemCode.StartsWith("BH") ? "2" :
   im.ERPItemCode.StartsWith("GL") ? "3" :
   im.ERPItemCode.StartsWith("BL") ? "4" :
   im.ERPItemCode.StartsWith("CP") ? "5" :
   im.ERPItemCode.StartsWith("TR") ? "6" :
   "7",
                  im.Sequence,
                  im.Name
                select im;




            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            // listCurrentSale is cleared and refilled in place, so the bound list keeps the same
            // instance.
            listCurrentSale.Clear();


            foreach (ItemMaster i in momo)
            {
                // The customer's current sale for the transaction date is matched through
                // ERPCusCode, with no account filter.
                var currentSales = from curSale in Common.sOffline.Cast<CustomerWiseCurrentSale>()
                                   where Convert.ToDateTime(curSale.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && curSale.ERPCusCode == Common.intCustomerId && curSale.ItemMasterId == i.Id
                                   select curSale;
                var currentSales1 = currentSales.FirstOrDefault();
                // The stream is made on demand from the captured bytes when the image loads.
                Xamarin.Forms.ImageSource ItemPic = Xamarin.Forms.ImageSource.FromStream(() => { return new MemoryStream(i.Picture); });

                CurrentSale addcreditItem = new CurrentSale();
                addcreditItem.itemId = i.Id;
                addcreditItem.itemName = i.ERPItemCode;
                addcreditItem.volume = Convert.ToInt32(i.StdVolume);
                addcreditItem.ItemPic = ItemPic;

                // The same item's credit evaluation for the day supplies the potential quantity
                // and in-use state.
                var creditevals = from cre in Common.sOffline.Cast<CreditEvaluation>() where cre.OTNo == customer && Convert.ToDateTime(cre.CreditEvalDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && cre.ItemMasterId == i.Id select cre;
                var creditevals1 = creditevals.FirstOrDefault();
                
                if (currentSales1 != null)
                {
                    addcreditItem.avgQty = Convert.ToDouble(currentSales1.AvgQty);
                }
                else
                {
                    // With no current-sale record, the average shown is the parsed "0.000"
                    // default.
                    addcreditItem.avgQty = Convert.ToDouble("0.000");
                }

                // Without a credit evaluation, potentialQty takes the same default and the item is
                // shown as not in use.
                if (creditevals1 != null)
                {
                    addcreditItem.potentialQty = Convert.ToDouble(creditevals1.PotentialQty);
                    addcreditItem.inUse = creditevals1.InUse;
                }
                else
                {
                    addcreditItem.potentialQty = Convert.ToDouble("0.000");
                    addcreditItem.inUse = false;
                }

               

                listCurrentSale.Add(addcreditItem);
            }
            return listCurrentSale;

        }


        //Get Actual Credit Eval
        public ObservableCollection<CreditEval> getTodayCreditEval()
        {
            // Active items are taken in store order, without the sorting used by the other
            // screens.
            var project = from im in Common.sOffline.Cast<ItemMaster>()
                          where im.Active == true
                          select im;

            var customer = Common.intCustomerId;
            var date = System.DateTime.Now.Date;
            // The field is refilled in place, so a bound list keeps its instance.
            getCredititems.Clear();
            foreach (ItemMaster i in project)
            {
                var creditevals = from cre in Common.sOffline.Cast<CreditEvaluation>() where cre.OTNo == customer && Convert.ToDateTime(cre.CreditEvalDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && cre.ItemMasterId == i.Id select cre;
                var creditevals1 = creditevals.FirstOrDefault();
                Xamarin.Forms.ImageSource ItemPic = Xamarin.Forms.ImageSource.FromStream(() => { return new MemoryStream(i.Picture); });

                var currentSales = from curSale in Common.sOffline.Cast<CustomerWiseCurrentSale>() where Convert.ToDateTime(curSale.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && curSale.ERPCusCode == Common.intCustomerId && curSale.ItemMasterId == i.Id select curSale;
                var currentSales1 = currentSales.FirstOrDefault();
                CreditEval addcreditItem = new CreditEval();

                addcreditItem.itemId = i.Id;
                addcreditItem.itemname = i.ERPItemCode;
                addcreditItem.volume = Convert.ToInt32(i.StdVolume);
                addcreditItem.ItemPic = ItemPic;


                if (currentSales1 != null)
                {

                    addcreditItem.currentQty = currentSales1.AvgQty;
                }
                else
                {

                    addcreditItem.currentQty = Convert.ToDouble("0.000");
                }

                if (creditevals1 != null)
                {
                    addcreditItem.potentialQty = Convert.ToDouble(creditevals1.PotentialQty);
                    addcreditItem.inUse = creditevals1.InUse;
                }
                else
                {
                    addcreditItem.potentialQty = Convert.ToDouble("0.000");
                    addcreditItem.inUse = false;
                }

                getCredititems.Add(addcreditItem);
            }
            return getCredititems;

        }

        /// <summary>
        /// Writes credit-evaluation rows with the same update-or-insert rules as StockSave, but
        /// without removing deselected items. It uses the credit-eval start and end times from
        /// Common.
        /// </summary>
        public string CreditEvalSave(ObservableCollection<CreditEval> s)
        {
            trans = Common.sOffline.BeginTransaction();
            var customer = Common.intCustomerId;
            int strcheck = 0;
            string[] posProperties = new[] { "_OTNo", "_ItemMasterId", "_CreditEvalDate" };

            try
            {
                    foreach (CreditEval stk in s)
                    {
                        // Finds the item's existing evaluation for this customer and transaction
                        // date, from any account.
                        var list = Common.sOffline.Cast<CreditEvaluation>().Where(sc => sc.OTNo == customer && Convert.ToDateTime(sc.CreditEvalDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && sc.ItemMasterId == stk.itemId).FirstOrDefault();

                        var list2 = Common.sOffline.Cast<GroupVisitDetail>().Where(ca => ca.OTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                        var list3 = Common.sOffline.Cast<UnplannedVisitDetail>().Where(ca => ca.UnplannedOTNo == Common.intCustomerId && ca.VisitDate == Convert.ToDateTime(Common.strTransactionDate).Date && ca.UserId == Common.UserId && ca.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();

                        // Sets Common.isCreditEvalSaved and the visit number. When both visit
                        // kinds exist, the unplanned visit is read second and wins.
                        if (list2 != null)
                        {
                            Common.isCreditEvalSaved = true;
                            Common.visitDetailNo = list2.VisitDetailNo;
                        }
                        if (list3 != null)
                        {
                            Common.isCreditEvalSaved = true;
                            Common.visitDetailNo = list3.UnplannedVisitDetailNo;
                        }


                        if (list != null)
                        {
                            // An entered row needs potentialQty above -1 and inUse true. Other
                            // rows still overwrite an existing record, but with InUse false.
                            if (stk.potentialQty > -1 && stk.inUse == true)
                            {
                                list.PotentialQty = stk.potentialQty;
                                list.InUse = stk.inUse;
                                list.Syncable = true;
                                list.StartDateTime = Common.creditEvalStartDateTime;
                                list.EndDateTime = Common.creditEvalEndDateTime;
                                Common.sOffline.StoreObject(list, trans);
                                Common.chkUpdated = true;
                                strcheck = strcheck + 1;
                                continue;
                            }
                            else
                            {
                                list.PotentialQty = stk.potentialQty;
                                    list.InUse = false;
                                    list.Syncable = true;
                                    list.StartDateTime = Common.creditEvalStartDateTime;
                                    list.EndDateTime = Common.creditEvalEndDateTime;
                                    Common.sOffline.StoreObject(list, trans);
                                    Common.chkUpdated = true;
                                    strcheck = strcheck + 1;
                                    continue;

                            }
                        }
                        else
                        {
                             // New evaluations are created only for entered, in-use rows. Other
                             // rows are skipped and not counted.
                             if (stk.potentialQty > -1 && stk.inUse == true)
                               {

                            CreditEvaluation CreditEvaluation = new CreditEvaluation();
                            CreditEvaluation.OTNo = customer;
                            CreditEvaluation.ItemMasterId = stk.itemId;
                            // A currentQty of -1 is stored as null; any other value is stored as
                            // given.
                            if (stk.currentQty == -1)
                            {
                                CreditEvaluation.CurrentQty = null;
                            }
                            else
                            {
                                CreditEvaluation.CurrentQty = stk.currentQty;
                            }
                            CreditEvaluation.PotentialQty = stk.potentialQty;
                            CreditEvaluation.InUse = stk.inUse;
                            CreditEvaluation.CreditEvalDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                            CreditEvaluation.UserId = Common.UserId;
                            CreditEvaluation.Syncable = true;
                            CreditEvaluation.StartDateTime = Common.creditEvalStartDateTime;
                            CreditEvaluation.EndDateTime = Common.creditEvalEndDateTime;
                            CreditEvaluation.VisitDetailNo = Common.visitDetailNo;
                            CreditEvaluation.ZENVAROAccId = Common.ZENVAROAccId;

                            Common.sOffline.StoreObject(CreditEvaluation, trans);
                            // As in StockSave, an insert leaves chkUpdated false and an update
                            // sets it true. The last row written decides.
                            Common.chkUpdated = false;
                            strcheck = strcheck + 1;
                            continue;
                        }
                        }

                    }
                // Commits in both cases. "No Data" means nothing in s was written.
                if (strcheck > 0)
                {
                    trans.Commit();
                    return "Successfully Saved";
                }
                else
                {
                    trans.Commit();
                    return "No Data";
                }
            }

            catch
            {
                // Undoes every write of this call and reports "Failed".
                trans.Rollback();
                return "Failed";
            }
        }

        #endregion
        #region UpdateVisitDetailAfterCreditEval

        /// <summary>
        /// Marks credit evaluation as done on the user's planned visits for this customer, account
        /// and transaction date. A failure is rolled back silently.
        /// </summary>
        public void updateVisitDetailAfterCreditEval()
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {

                var project = from u in Common.sOffline.LoadAll<GroupVisitDetail>()
                              where u.UserId == Common.UserId && u.ZENVAROAccId == Common.ZENVAROAccId && u.OTNo == Common.intCustomerId && Convert.ToDateTime(u.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                              select u;
                var projectList = project.ToList();

                foreach (GroupVisitDetail group in projectList)
                {
                    group.IsCreditEvalDone = true;

                        Common.sOffline.StoreObject(group, trans);
                    

                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }

        }

        /// <summary>
        /// Same as updateVisitDetailAfterCreditEval, but for unplanned visits, matched on
        /// UnplannedOTNo.
        /// </summary>
        public void updateUnplannedVisitDetailAfterCreditEval()
        {
            trans = Common.sOffline.BeginTransaction();
            try
            {

                var project = from u in Common.sOffline.LoadAll<UnplannedVisitDetail>()
                              where u.UserId == Common.UserId && u.ZENVAROAccId == Common.ZENVAROAccId && u.UnplannedOTNo == Common.intCustomerId && Convert.ToDateTime(u.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                              select u;
                var projectList = project.ToList();

                foreach (UnplannedVisitDetail group in projectList)
                {
                    group.IsCreditEvalDone = true;

                    Common.sOffline.StoreObject(group, trans);


                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }

        }
        #endregion
        #endregion
    }
}
