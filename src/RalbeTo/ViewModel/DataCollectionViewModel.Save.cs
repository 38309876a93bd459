/*
 * Saves one outlet visit into the local object store through Common.sOffline. The outlet header
 * row is written first, then one child table per survey list, then own-product and competitor
 * volumes, and finally the three handles are flushed and updateNumber() runs. Most child sections
 * follow one pattern: load the earlier selection for Common.intCustomerId, delete ids that are no
 * longer chosen, then insert a row for each chosen id that has no row for the visit day, or write
 * an id-0 row when the section's NA argument is zero. Common.NewCustomer, Common.flgStatus,
 * Common.intCustomerId, Common.ZENVAROAccId and Common.strTransactionDate choose the paths and
 * filter every query, so they must be set before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORVANEX;
using System.Collections.ObjectModel;
using RalbeTo.ViewModel;
using Sqo;
namespace RalbeTo.ViewModel
{
    partial class DataCollectionViewModel
    {
        /// <summary>
        /// Saves one outlet visit. The outlet row, each survey list and the volume lists are saved
        /// in separate transactions, so one list failing and rolling back does not undo the lists
        /// saved before it. An exception that escapes a section is thrown on to the caller;
        /// otherwise the method returns 0. The OutletName2, Town2,
        /// RetailVol and WholesaleVol defaults apply when the caller leaves them out.
        /// </summary>
        public int AddCustomerData(string Distributor, string Market, string SubRoute, string OTName, string OTAddress, string OTVillage, string OTTown, int OTProvince, int OTDistrict, string OTTelNo,
                   int OTGeoLoc, int OTStatus, ObservableCollection<ListSelectedOtherProductSold> sold, int NAOtherProductSold, ObservableCollection<ListSelectedCanvassBy> canvass, int NACanvassBy, ObservableCollection<ListSelectedProductHandle> sets1,
                   int NAProductHandle, int OTPeri, int OTVisitFrequnce, int OTASUShare, ObservableCollection<ListSelectedAuthorityAssest> sets2, int CCTitle, string CCFirstName, int CCEthnicity, ObservableCollection<ListSelectedLanguage> set3, string CCTpLand,
                   ObservableCollection<ListSelectedSmokingSol> smkingset, int NASmokingSol, int MCCounter, int MCDisplay, ObservableCollection<ListSelectedCommunicationOpp> sets4, int NACommuniOpp, int Channel, int ShopperChannel,
                   bool SeatingArrangements, int LoyaltyProgram, ObservableCollection<ListItemsSummery> itemslist, ObservableCollection<ListCompetitorVA> competitorlist, string BAT, string ThirdParty,
                   string CreatedBy, DateTime CreatedDateTime, string LastModifiedBy, DateTime LastModifiedDateTime,
                   string OutletName2 = "", string Town2 = "", long RetailVol = 0, long WholesaleVol = 0)
        {
            // The sections run in a fixed order: header, other products sold, canvassing, products
            // handled, smoking solutions, communication options, authority assessments, languages,
            // own-product volumes, competitor volumes, and then the flushes. The catch at the end
            // of this try only rethrows, so it adds no handling of its own. An exception reaches
            // the caller when it comes from the header section, from code that sits between the
            // section try blocks, or from the final flush and updateNumber calls.
            try
            {
                // The outlet header gets its own transaction. If it fails, it is rolled back and
                // the survey lists below are not attempted.
                try
                {
                    // transaction is not declared in this method. It is assigned here so that the
                    // catch below can roll back the same transaction that this section began.
                    transaction = Common.sOffline.BeginTransaction();
                    // Common.NewCustomer picks the path. A new outlet is marked Confirm = true and
                    // records its creator. An edit of an existing outlet keeps its Region, records
                    // OTNoMapping, is marked Confirm = false and records the last modifier.
                    if (Common.NewCustomer)
                    {
                        // A new outlet gets no Region on this path. Only the edit branch copies a
                        // Region, from the stored outlet.
                        Temp_OutletInfo outlet = new Temp_OutletInfo();
                        // Every row written by this method gets an OTNo built the same way: "C",
                        // then Common.UserId, then getCustomerNoInt(). For example, UserId "12"
                        // and number 345 give "C12345". The rows only share one OTNo while
                        // getCustomerNoInt() returns the same value throughout the call.
                        // updateNumber() runs only at the very end, after all rows are written.
                        outlet.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                        // The identity, address, location and status fields are copied whatever
                        // Common.flgStatus holds. Only the block further down depends on that
                        // flag.
                        outlet.Distributor = Distributor;
                        outlet.Market = Market;
                        outlet.SubRoute = SubRoute;
                        outlet.OTName = OTName;
                        outlet.OTAddress = OTAddress;
                        outlet.OTVillage = OTVillage;
                        outlet.OTTown = OTTown;
                        outlet.OTProvince = OTProvince;
                        outlet.OTDistrict = OTDistrict;
                        outlet.OTTelNo = OTTelNo;
                        outlet.OTGeoLoc = OTGeoLoc;
                        outlet.OTStatus = OTStatus;

                        // When Common.flgStatus is set, the profile, contact and market fields are
                        // skipped and keep their defaults. The smoking, communication, authority
                        // and language sections below are skipped under the same flag.
                        if (!Common.flgStatus)
                        {
                            // The edit branch copies these same profile fields by hand, so a field
                            // added to one branch has to be added to the other as well, or the two
                            // kinds of header row will differ.
                            outlet.OTPeri = OTPeri;
                            outlet.OTVisitFrequnce = OTVisitFrequnce;
                            outlet.OTASUShare = OTASUShare;
                            outlet.CCTitle = CCTitle;
                            outlet.CCFirstName = CCFirstName;
                            outlet.CCEthnicity = CCEthnicity;
                            outlet.MCCounter = MCCounter;
                            outlet.MCDisplay = MCDisplay;
                            outlet.CCTpLand = CCTpLand;
                            outlet.Channel = Channel;
                            outlet.ShopperChannel = ShopperChannel;
                            // SeatingArrangements is already a bool, so this cast changes nothing.
                            outlet.SeatingArrangements = (bool)SeatingArrangements;
                            outlet.LoyaltyProgram = LoyaltyProgram;
                            outlet.PBBat = BAT;
                            outlet.PBThirdParty = ThirdParty;
                            // Extra1 and Extra2 carry the optional OutletName2 and Town2
                            // arguments. A caller that leaves them out stores empty strings in
                            // both, unless Common.flgStatus skips this block.
                            outlet.Extra1 = OutletName2;
                            outlet.Extra2 = Town2;

                        }
                        outlet.Confirm = true;

                        // The outlet row's UserId is Common.UserId, the same value that appears
                        // inside the OTNo prefix above.
                        outlet.UserId = Common.UserId;
                        // The coordinates go through ToString and back through float.Parse.
                        // float.Parse uses the current culture, so a decimal separator that
                        // differs from the one ToString wrote makes the parse throw. That throw
                        // rolls back the outlet transaction.
                        outlet.GPSLat = float.Parse(Common.gLat.ToString());
                        outlet.GPSLong = float.Parse(Common.glong.ToString());
                        // Active, Deleted, Syncable and New get the same values on both branches,
                        // so these flags alone do not tell a new outlet from an edit.
                        outlet.Active = true;
                        outlet.Deleted = false;
                        outlet.Syncable = true;
                        outlet.New = true;
                        // Version records Common.AppVersion as it stands at the moment of saving.
                        outlet.Version = Common.AppVersion;
                        outlet.Market = Market;
                        outlet.SubRoute = SubRoute;
                        

                        // CreatedBy and CreatedDateTime come straight from the caller's arguments.
                        // The LastModifiedBy and LastModifiedDateTime arguments are read only on
                        // the edit branch.
                        outlet.CreatedBy = CreatedBy;
                        outlet.CreatedDateTime = CreatedDateTime;
                        // For a new outlet the modified time starts equal to the created time.
                        // LastModifiedBy is not set on this path.
                        outlet.LastModifiedDateTime = CreatedDateTime;

                        // The visit start is taken from Common.outletEndDateTime and the end is
                        // the moment of saving. Convert.ToDateTime throws on a string it cannot
                        // parse.
                        outlet.StartDateTime = Convert.ToDateTime(Common.outletEndDateTime);
                        // EndDateTime is read from the local clock while the row is being built,
                        // before the row is stored and before the transaction commits.
                        outlet.EndDateTime = DateTime.Now;
                        // VisitDate keeps only the date part. The child rows below are matched
                        // against this same day taken from Common.strTransactionDate.
                        outlet.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        // The header carries Common.ZENVAROAccId. The child-row delete queries
                        // further down filter on this same value.
                        outlet.ZENVAROAccId = Common.ZENVAROAccId;
                        // Extra5 is set to true on both branches.
                        outlet.Extra5 = true;
                        // Extra4 holds the battery percentage and the database size joined by "/",
                        // for example "87/12.4".
                        outlet.Extra4 = Common.batterypercentage + "/" + Common.strDatabasesize;
                        // The store call passes transaction, so the write belongs to it. If
                        // anything throws before Commit, the Rollback in the catch undoes this
                        // write.
                        Common.sOffline.StoreObject(outlet, transaction);
                        
                    }
                    else
                    {
                        // The edit branch also builds a brand-new Temp_OutletInfo. The stored
                        // OutletInfo is only read, for its Region, and is not changed here.
                        Temp_OutletInfo outlet = new Temp_OutletInfo();
                        // Looks up the stored outlet whose OTNo equals the numeric customer id as
                        // text, and copies its Region. If no such outlet exists, FirstOrDefault
                        // returns null, reading Region throws, and the edit header is rolled back.
                        string selectionid = Common.sOffline.Cast<OutletInfo>()
               .Where(o => o.OTNo == Common.intCustomerId.ToString()).FirstOrDefault().Region;
                        // The edited row gets a fresh OTNo from getCustomerNoInt(), just like a
                        // new outlet. The outlet being edited is identified by OTNoMapping, not by
                        // OTNo.
                        outlet.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                        outlet.Region = selectionid;
                        outlet.Distributor = Distributor;
                        outlet.Market = Market;
                        outlet.SubRoute = SubRoute;
                        outlet.OTName = OTName;
                        outlet.OTAddress = OTAddress;
                        outlet.OTVillage = OTVillage;
                        outlet.OTTown = OTTown;
                        outlet.OTProvince = OTProvince;
                        outlet.OTDistrict = OTDistrict;
                        outlet.OTTelNo = OTTelNo;
                        outlet.OTGeoLoc = OTGeoLoc;
                        outlet.OTStatus = OTStatus;
                        // OTNoMapping ties this new row back to the outlet it edits, by the
                        // outlet's original number.
                        outlet.OTNoMapping = Common.intCustomerId.ToString();

                        if (!Common.flgStatus)
                        {
                            outlet.OTPeri = OTPeri;
                            outlet.OTVisitFrequnce = OTVisitFrequnce;
                            outlet.OTASUShare = OTASUShare;
                            outlet.CCTitle = CCTitle;
                            outlet.CCFirstName = CCFirstName;
                            outlet.CCEthnicity = CCEthnicity;
                            outlet.MCCounter = MCCounter;
                            outlet.MCDisplay = MCDisplay;
                            outlet.CCTpLand = CCTpLand;
                            outlet.Channel = Channel;
                            outlet.ShopperChannel = ShopperChannel;
                            outlet.SeatingArrangements = (bool)SeatingArrangements;
                            outlet.LoyaltyProgram = LoyaltyProgram;
                            outlet.PBBat = BAT;
                            outlet.PBThirdParty = ThirdParty;

                            outlet.Extra1 = OutletName2;
                            outlet.Extra2 = Town2;
                        }
                        outlet.Confirm = false;
                        outlet.UserId = Common.UserId;
                        outlet.GPSLat = float.Parse(Common.gLat.ToString());
                        outlet.GPSLong = float.Parse(Common.glong.ToString());
                        outlet.Active = true;
                        outlet.Syncable = true;
                        // New is true on this branch too. Confirm set to false and a filled
                        // OTNoMapping are what mark a row as an edit.
                        outlet.New = true;
                        outlet.Deleted = false;
                        outlet.Version = Common.AppVersion;

                        // Only the edit branch records the caller's modifier and modification
                        // time. CreatedBy and CreatedDateTime are left unset on this row.
                        outlet.LastModifiedBy = LastModifiedBy;
                        outlet.LastModifiedDateTime = LastModifiedDateTime;

                        // An edit takes its start time from Common.cusEditStartDateTime, not from
                        // the outlet visit start.
                        outlet.StartDateTime = Convert.ToDateTime(Common.cusEditStartDateTime);
                        outlet.EndDateTime = DateTime.Now;
                        // Both branches derive VisitDate from Common.strTransactionDate, so the
                        // header and its child rows share one visit day.
                        outlet.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        outlet.ZENVAROAccId = Common.ZENVAROAccId;
                        outlet.Extra5 = true;
                        outlet.Extra4 = Common.batterypercentage + "/" + Common.strDatabasesize;
                        Common.sOffline.StoreObject(outlet, transaction);
                       
                    }
                    // The header commits before any child section begins. A failure in a later
                    // section cannot undo it.
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    // The bare throw rethrows the original exception with its stack trace intact.
                    // It passes through the outer catch, which rethrows it again, and no child
                    // section runs.
                    throw;
                }

                // Other products sold. When NAOtherProductSold is non-zero, the list in sold is
                // reconciled against the earlier selection. When it is zero, a single row with id
                // 0 is stored instead.
                try
                {
                    // transaction1 covers both the deletes and the inserts of this section. A
                    // failed insert therefore also undoes the deletes made just before it.
                    transaction1 = Common.sOffline.BeginTransaction();
                    // NAOtherProductSold is an int flag. Any non-zero value means the sold list is
                    // used; for example, both 1 and -1 take this branch. Only 0 takes the NA
                    // branch.
                    if (NAOtherProductSold != 0)
                    {
                       
                        // Pairs every earlier item with every new item and records both ids
                        // whenever they differ. For example, old {1,2} and new {2,3} give added
                        // {2,3} and removed {1,2}. Subtracting the new ids then leaves only 1 to
                        // delete.
                        ObservableCollection<ListSelectedOtherProductSold> itemold = getPreviousSelection(Common.intCustomerId);
                        // Despite their names, OldAdded collects ids from the new selection and
                        // newDeleted collects ids from the earlier selection.
                        ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                        ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();
                        int oldCount = itemold.Count;
                        foreach (ListSelectedOtherProductSold sold1 in itemold)
                        {
                            // Only this section handles an empty new list inside the diff. When
                            // sold is empty, every earlier id goes into newDeleted, so all of them
                            // are deleted below. For example, old {5,6} and new {} delete 5 and 6.
                            // The other sections have no such line, so an empty list there deletes
                            // nothing.
                            if (sold.Count == 0)
                                newDeleted.Add(new SelectedProducts { ProductId = sold1.OtherProductId });
                            foreach (ListSelectedOtherProductSold itemNew in sold)
                            {
                                // ObservableCollection does not override Equals, so this is a
                                // reference comparison between the two collections.
                                if (!(itemold.Equals(sold)))
                                {
                                    // Both inner branches require the ids to differ, and together
                                    // they cover equal and unequal counts. A pair is therefore
                                    // recorded exactly when its two ids differ, and the counts
                                    // never change the outcome. For example, old {7} and new
                                    // {7,8}: (7,7) records nothing, (7,8) records 7, and
                                    // subtracting {7,8} leaves nothing to delete.
                                    if (itemold.Count != sold.Count || sold1.OtherProductId != itemNew.OtherProductId)
                                    {
                                        if (itemold.Count != sold.Count && sold1.OtherProductId != itemNew.OtherProductId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.OtherProductId });
                                            newDeleted.Add(new SelectedProducts { ProductId = sold1.OtherProductId });
                                        }
                                        else if (itemold.Count == sold.Count && sold1.OtherProductId != itemNew.OtherProductId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.OtherProductId });
                                            newDeleted.Add(new SelectedProducts { ProductId = sold1.OtherProductId });

                                        }
                                    }

                                }
                            }
                        }

                        // Distinct relies on ItemsComparer to collapse repeated ids, because the
                        // nested loop adds the same id once per mismatching pair.
                        var newSoldArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                        // Every earlier id that differs from at least one new id ends up here.
                        // With a non-empty new list, that includes every earlier id missing from
                        // it.
                        var oldSoldArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                        var sold1Arr = sold.Select(p => p.OtherProductId).ToList();
                        // Only ids that were chosen before and are absent from the new selection
                        // are deleted. If there was no earlier selection, nothing is deleted.
                        var oldMinusNew = oldSoldArr.Except(sold1Arr);
                        // oldMinusNew is a deferred query, so Count() and the foreach below each
                        // evaluate Except again. Both passes give the same ids, because neither
                        // list changes in between.
                        if (oldMinusNew.Count() > 0)
                        {
                            foreach (var otherproduct in oldMinusNew)
                            {
                                if (Common.NewCustomer)
                                {
                                    // The new-customer and edit branches run the identical query.
                                    // Rows match on customer id, account, visit day and product
                                    // id, and every match is deleted, including duplicates.
                                    IList<Temp_OutletwiseOtherProducts> otherslist = Common.sOffline.LoadAll<Temp_OutletwiseOtherProducts>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.OtherProductsId == otherproduct).ToList();
                                    if (otherslist != null)
                                    {
                                        // Each matching row is deleted under transaction1. The
                                        // deletes take effect together with the inserts when
                                        // transaction1 commits.
                                        for (int i = 0; i < otherslist.Count; i++)
                                        {
                                            // Deletes go through sof while reads and stores go
                                            // through Common.sOffline, all under transaction1.
                                            sof.Delete(otherslist[i], transaction1);
                                        }
                                    }
                                }
                                else
                                {

                                    IList<Temp_OutletwiseOtherProducts> otherslist = Common.sOffline.LoadAll<Temp_OutletwiseOtherProducts>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.OtherProductsId == otherproduct).ToList();
                                    if (otherslist != null)
                                    {
                                        for (int i = 0; i < otherslist.Count; i++)
                                        {
                                            sof.Delete(otherslist[i], transaction1);
                                        }
                                    }
                                }
                            }
                        }
                        // An empty sold list inserts nothing, and the deletes above still commit.
                        if (sold.Count > 0)
                        {

                            // Both sides of the | are the same test. The block runs whenever sold
                            // is not the same collection instance as itemold.
                            if (sold != itemold && (sold.Equals(itemold) == false | sold.Equals(itemold) == false))
                            {
                                foreach (ListSelectedOtherProductSold itemNew in sold)
                                {
                                    // A row is inserted only when none exists for this customer,
                                    // product and visit day. Saving twice therefore does not
                                    // duplicate rows. This lookup does not filter on ZENVAROAccId.
                                    Temp_OutletwiseOtherProducts ls = Common.sOffline.Cast<Temp_OutletwiseOtherProducts>()
                               .Where(ca => ca.OTNo == Common.intCustomerId && ca.OtherProductsId == itemNew.OtherProductId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();

                                    // ls serves as both the lookup result and the new row. When a
                                    // row already exists, it is left exactly as stored and none of
                                    // its fields are updated.
                                    if (ls == null)
                                    {
                                        ls = new Temp_OutletwiseOtherProducts();
                                        // A new row stores only the product id, user, flags, visit
                                        // date and account. Nothing else from the sold items is
                                        // kept.
                                        ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                        ls.OtherProductsId = itemNew.OtherProductId;
                                        ls.UserId = Common.UserId;
                                        ls.Syncable = true;
                                        ls.Active = true;
                                        // VisitDate keeps the full converted value, including any
                                        // time part. Every lookup compares only .Date, so the time
                                        // part does not affect matching.
                                        ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                        ls.ZENVAROAccId = Common.ZENVAROAccId;
                                        Common.sOffline.StoreObject(ls, transaction1);
                                    }


                                }

                            }
                        }
                        // Commit sits inside each branch, so either branch commits its own work
                        // before leaving the try.
                        transaction1.Commit();
                    }
                    else
                    {
                        // NA path. A row with OtherProductsId 0 stands for "none selected". Any
                        // earlier real selections for the day are left untouched here.
                        Temp_OutletwiseOtherProducts ls = Common.sOffline.Cast<Temp_OutletwiseOtherProducts>()
                               .Where(ca => ca.OTNo == Common.intCustomerId && ca.OtherProductsId == 0 && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();

                        // The NA row is written at most once per customer and visit day, however
                        // often the NA choice is saved that day.
                        if (ls == null)
                        {
                            ls = new Temp_OutletwiseOtherProducts();
                            ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                            ls.OtherProductsId = 0;
                            ls.UserId = Common.UserId;
                            ls.Syncable = true;
                            ls.Active = true;
                            ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                            ls.ZENVAROAccId = Common.ZENVAROAccId;
                            Common.sOffline.StoreObject(ls, transaction1);
                        }

                        transaction1.Commit();
                    }
                }
                catch 
                {
                    // The exception is dropped here. This section's work is undone, the method
                    // goes on to canvassing, and the caller gets no sign of the failure.
                    transaction1.Rollback();
                }
                
                    // Canvassing is handled the same way as other products sold, using CanvassbyId
                    // and transaction2.
                    try
                    {
                        // As with transaction1, canvassing deletes and inserts share transaction2
                        // and commit or roll back together.
                        transaction2 = Common.sOffline.BeginTransaction();
                        if (NACanvassBy != 0)
                        {
                            // The earlier selection comes back as ListOutletWiseCanvassing. Its
                            // CanvassId is compared with CanvassbyId on the new items.
                            ObservableCollection<ListOutletWiseCanvassing> itemold = getDataByCanvassing(Common.intCustomerId);
                            ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                            ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                            // This section has no empty-list step. When canvass is empty, the
                            // inner loop never runs, nothing is marked for deletion, and every
                            // earlier canvassing row for the day stays.
                            foreach (ListOutletWiseCanvassing itemOld in itemold)
                            {
                                foreach (ListSelectedCanvassBy itemNew in canvass)
                                {
                                    if (!(itemold.Equals(canvass)))
                                    {
                                        // For example, old {2,3} and new {3}: the pair (2,3)
                                        // records 2, and (3,3) records nothing. newDeleted is {2},
                                        // and subtracting {3} leaves 2 to delete.
                                        if (itemold.Count != canvass.Count || itemOld.CanvassId != itemNew.CanvassbyId)
                                        {
                                            if (itemold.Count != canvass.Count && itemOld.CanvassId != itemNew.CanvassbyId)
                                            {
                                                OldAdded.Add(new SelectedProducts { ProductId = itemNew.CanvassbyId });
                                                newDeleted.Add(new SelectedProducts { ProductId = itemOld.CanvassId });
                                            }
                                            else if (itemold.Count == canvass.Count && itemOld.CanvassId != itemNew.CanvassbyId)
                                            {
                                                OldAdded.Add(new SelectedProducts { ProductId = itemNew.CanvassbyId });
                                                newDeleted.Add(new SelectedProducts { ProductId = itemOld.CanvassId });
                                            }
                                        }

                                    }
                                }
                            }

                            var newCommArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                            var oldCommArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                            var commArr = canvass.Select(p => p.CanvassbyId).ToList();
                            var oldMinusNew = oldCommArr.Except(commArr);
                            // Rows to delete are matched on CanvassById, visit day, customer and
                            // account.
                            if (oldMinusNew.Count() > 0)
                            {
                                // Each removed canvassing id runs its own LoadAll query over the
                                // canvassing rows, followed by the in-memory filter.
                                foreach (var Commitem in oldMinusNew)
                                {
                                    if (Common.NewCustomer)
                                   {
                                    IList<Temp_OutletwiseCanvassBy> otherslist = Common.sOffline.LoadAll<Temp_OutletwiseCanvassBy>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.CanvassById == Commitem).ToList();
                                    if (otherslist != null)
                                    {
                                        for (int i = 0; i < otherslist.Count; i++)
                                        {
                                            sof.Delete(otherslist[i], transaction2);
                                        }
                                    }
                                }
                                else
                                {
                                    IList<Temp_OutletwiseCanvassBy> otherslist = Common.sOffline.LoadAll<Temp_OutletwiseCanvassBy>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.CanvassById == Commitem).ToList();
                                    if (otherslist != null)
                                    {
                                        for (int i = 0; i < otherslist.Count; i++)
                                        {
                                            sof.Delete(otherslist[i], transaction2);
                                        }
                                    }
                                }
                                }
                            }
                            {
                                // The braces around this step form a plain block, not an else. It
                                // runs after the delete step on every pass through this branch,
                                // and it always reaches transaction2.Commit() unless something
                                // throws.
                                if (canvass.Count > 0)
                                {
                                    // Both sides of the && are the same test. Each insert is
                                    // skipped if a row for the same canvass id and day already
                                    // exists.
                                    if (canvass.Equals(itemold) == false && canvass.Equals(itemold) == false)
                                    {

                                        foreach (ListSelectedCanvassBy itemNew in canvass)
                                        {
                                            // The insert lookup matches customer, visit day and
                                            // CanvassById but not the account, while the deletes
                                            // above also match ZENVAROAccId.
                                            Temp_OutletwiseCanvassBy ls = Common.sOffline.Cast<Temp_OutletwiseCanvassBy>()
                                                       .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.CanvassById == itemNew.CanvassbyId).FirstOrDefault();

                                            if (ls == null)
                                            {
                                                ls = new Temp_OutletwiseCanvassBy();
                                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                                ls.CanvassById = itemNew.CanvassbyId;
                                                ls.UserId = Common.UserId;
                                                ls.Syncable = true;
                                                ls.Active = true;
                                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                                Common.sOffline.StoreObject(ls, transaction2);
                                            }

                                        }

                                    }
                                }
                                // Unless something threw, this commit runs whether or not canvass
                                // had any items.
                                transaction2.Commit();
                            }

                        }
                        else
                        {
                            // NA path. CanvassById 0 marks "no canvassing".
                            Temp_OutletwiseCanvassBy ls = Common.sOffline.Cast<Temp_OutletwiseCanvassBy>()
                                           .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.CanvassById == 0).FirstOrDefault();

                            if (ls == null)
                            {
                                ls = new Temp_OutletwiseCanvassBy();
                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                ls.CanvassById = 0;
                                ls.UserId = Common.UserId;
                                ls.Syncable = true;
                                ls.Active = true;
                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(ls, transaction2);
                            }

                            transaction2.Commit();
                        }
                    }
                    catch
                    {
                        // As in the section above, the failure is dropped after the rollback, and
                        // the products-handled section runs next.
                        transaction2.Rollback();
                    }

                    // Products handled, under transaction3. Product-handle id 13 is tied to an
                    // outlet volume row with ItemMasterId 13, and the RetailVol and WholesaleVol
                    // parameters fill that row.
                    try
                    {
                        // transaction3 covers both the product-handle rows and the linked id-13
                        // volume rows, so the two kinds commit or roll back as one.
                        transaction3 = Common.sOffline.BeginTransaction();
                        if (NAProductHandle != 0)
                        {
                             // For example, old {13,20} and new {20}: 13 is marked removed, its
                             // handle row is deleted, and the day's id-13 volume rows are deleted
                             // with it.
                             ObservableCollection<ListProductHandle> itemold = getDataByProductHandle(Common.intCustomerId);
                             ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                            ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                            foreach (ListProductHandle itemOld in itemold)
                            {
                                foreach (ListSelectedProductHandle itemNew in sets1)
                                {
                                    if (!(itemold.Equals(sets1)))
                                    {
                                        // As in the first section, a pair is recorded exactly when
                                        // itemOld.Id and ProductHandleId differ, whatever the two
                                        // counts are.
                                        if (itemold.Count != sets1.Count || itemOld.Id != itemNew.ProductHandleId)
                                        {
                                            if (itemold.Count != sets1.Count && itemOld.Id != itemNew.ProductHandleId)
                                            {
                                                OldAdded.Add(new SelectedProducts { ProductId = itemNew.ProductHandleId });
                                                newDeleted.Add(new SelectedProducts { ProductId = itemOld.Id });
                                            }
                                            else if (itemold.Count == sets1.Count && itemOld.Id != itemNew.ProductHandleId)
                                            {
                                                OldAdded.Add(new SelectedProducts { ProductId = itemNew.ProductHandleId });
                                                newDeleted.Add(new SelectedProducts { ProductId = itemOld.Id });
                                            }
                                        }

                                    }
                                }
                            }

                            var newhandleArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                            var oldhandleArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                            var handle1Arr = sets1.Select(p => p.ProductHandleId).ToList();
                            var oldMinusNew = oldhandleArr.Except(handle1Arr);
                            if (oldMinusNew.Count() > 0)
                            {
                                foreach (var handleitem in oldMinusNew)
                                {

                                    if(Common.NewCustomer)
                                    {
                                    IList<Temp_OutletwiseProductHandle> handeslist = Common.sOffline.LoadAll<Temp_OutletwiseProductHandle>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ProductHandleId == handleitem).ToList();
                                    // For each removed product-handle id, every ItemMasterId 13
                                    // volume row for the day is also deleted, whichever id was
                                    // removed. Those volume deletes go through sof2.
                                    IList<Temp_OutletByVol> OutletByVoll = Common.sOffline.LoadAll<Temp_OutletByVol>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ItemMasterId == 13).ToList();
                                    if (handeslist != null)
                                    {
                                        for (int i = 0; i < handeslist.Count; i++)
                                        {
                                            sof.Delete(handeslist[i], transaction3);
                                        }
                                    }
                                    if (OutletByVoll != null)
                                    {
                                        for (int i = 0; i < OutletByVoll.Count; i++)
                                        {
                                            // Volume rows are deleted through sof2, but under the
                                            // same transaction3 as the handle deletes made through
                                            // sof.
                                            sof2.Delete(OutletByVoll[i],transaction3);
                                        }
                                    }
                                }
                                else
                                {
                                    IList<Temp_OutletwiseProductHandle> handeslist = Common.sOffline.LoadAll<Temp_OutletwiseProductHandle>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ProductHandleId == handleitem).ToList();
                                    IList<Temp_OutletByVol> OutletByVoll = Common.sOffline.LoadAll<Temp_OutletByVol>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.ItemMasterId == 13).ToList();
                                    if (handeslist != null)
                                    {
                                        for (int i = 0; i < handeslist.Count; i++)
                                        {
                                            sof.Delete(handeslist[i], transaction3);
                                        }
                                    }
                                    if (OutletByVoll != null)
                                    {
                                        for (int i = 0; i < OutletByVoll.Count; i++)
                                        {
                                            sof2.Delete(OutletByVoll[i],transaction3);
                                        }
                                    }
                                }
                                }
                            }
                            {
                                // When sets1 is empty, no handle or volume row is written. Nothing
                                // is deleted either, so an earlier id-13 volume row for the day
                                // stays.
                                if (sets1.Count > 0)
                                {
                                    if (sets1.Equals(itemold) == false && sets1.Equals(itemold) == false)
                                    {
                                        foreach (ListSelectedProductHandle itemNew in sets1)
                                        {
                                            Temp_OutletwiseProductHandle ls = Common.sOffline.Cast<Temp_OutletwiseProductHandle>()
                                                       .Where(ca => ca.OTNo == Common.intCustomerId && ca.ProductHandleId == itemNew.ProductHandleId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                                            // Read once per new item. Only its count is used, to
                                            // decide between inserting and updating the id-13
                                            // volume row.
                                            IList<Temp_OutletByVol> outletbyvol = Common.sOffline.LoadAll<Temp_OutletByVol>().Where(c => c.OTNo == Common.intCustomerId && Convert.ToDateTime(c.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && c.ZENVAROAccId == Common.ZENVAROAccId && c.ItemMasterId == 13).ToList();
                                            // This is the row that gets updated when outletbyvol
                                            // is not empty. Unlike outletbyvol, this query does
                                            // not filter on ZENVAROAccId.
                                            Temp_OutletByVol ov = Common.sOffline.Cast<Temp_OutletByVol>().Where(ov1 => ov1.OTNo == Common.intCustomerId && ov1.ItemMasterId == 13 && Convert.ToDateTime(ov1.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                                            // A handle row is inserted only if it is missing. The
                                            // volume step below runs for id 13 either way, so
                                            // saving again refreshes RetailVol and WholesaleVol on
                                            // the existing row.
                                            if (ls == null)
                                            {
                                                ls = new Temp_OutletwiseProductHandle();
                                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                                ls.ProductHandleId = itemNew.ProductHandleId;
                                                ls.UserId = Common.UserId;
                                                ls.Syncable = true;
                                                ls.Active = true;
                                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                                Common.sOffline.StoreObject(ls, transaction3);
                                            }

                                            // Only id 13 carries volumes. Other handled products
                                            // get only a handle row.
                                            if (itemNew.ProductHandleId == 13)
                                            {
                                                // With no id-13 row for this account and day, a new
                                                // object replaces whatever the ov query returned,
                                                // and that new object is stored.
                                                if (outletbyvol.Count == 0)
                                                {
                                                    ov = new Temp_OutletByVol();
                                                    ov.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                                    ov.ItemMasterId = 13;
                                                    // RetailVol and WholesaleVol are the method's long
                                                    // parameters, which default to 0. A caller that
                                                    // omits them stores zero volumes for id 13; for
                                                    // example, passing 120 and 40 stores exactly those
                                                    // values.
                                                    ov.RetailVol = RetailVol;
                                                    ov.WholesaleVol = WholesaleVol;
                                                    // Volume rows under id 13 record Common.strUserName
                                                    // as UserId, while the other rows record
                                                    // Common.UserId.
                                                    ov.UserId = Common.strUserName;
                                                    ov.Syncable = true;
                                                    ov.Active = true;
                                                    ov.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                    ov.ZENVAROAccId = Common.ZENVAROAccId;
                                                    Common.sOffline.StoreObject(ov, transaction3);
                                                }
                                                else
                                                {
                                                    // Update path: ov keeps its stored OTNo and
                                                    // ItemMasterId, gets the new volumes, user, visit
                                                    // date and account, and is stored again under
                                                    // transaction3.
                                                    ov.RetailVol = RetailVol;
                                                    ov.WholesaleVol = WholesaleVol;
                                                    ov.UserId = Common.strUserName;
                                                    ov.Syncable = true;
                                                    ov.Active = true;
                                                    ov.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                    ov.ZENVAROAccId = Common.ZENVAROAccId;
                                                    Common.sOffline.StoreObject(ov, transaction3);
                                                }
                                            }

                                        }

                                    }
                                }
                                transaction3.Commit();
                            }

                        }
                        else
                        {
                            // NA path. ProductHandleId 0 marks "none handled". No volume row is
                            // written here.
                            Temp_OutletwiseProductHandle ls = Common.sOffline.Cast<Temp_OutletwiseProductHandle>()
                                           .Where(ca => ca.OTNo == Common.intCustomerId && ca.ProductHandleId == 0 && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();

                            if (ls == null)
                            {
                                ls = new Temp_OutletwiseProductHandle();
                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                ls.ProductHandleId = 0;
                                ls.UserId = Common.UserId;
                                ls.Syncable = true;
                                ls.Active = true;
                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(ls, transaction3);
                            }
                            transaction3.Commit();
                        }

                    }

                    catch
                    {
                        // The failure is dropped after the rollback, and the smoking-solution step
                        // still follows.
                        transaction3.Rollback();
                    
                }
                // Smoking solutions are skipped entirely when Common.flgStatus is set. Deletes and
                // inserts use separate transactions, transaction4 and transaction5, so deletes can
                // commit even if the inserts later fail.
                if (!Common.flgStatus)
                {
                    // getDataBySmokingSol and the diff loops run before any transaction for this
                    // section is opened.
                    if (NASmokingSol != 0)
                    {
                        // Uses the same pairwise diff as above. For example, old {4} and new {4}
                        // produce no pairs, so nothing is deleted.
                        ObservableCollection<ListSelectedSmokingSol> itemold = getDataBySmokingSol(Common.intCustomerId);
                        ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                        ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                        foreach (ListSelectedSmokingSol itemOld in itemold)
                        {
                            foreach (ListSelectedSmokingSol itemNew in smkingset)
                            {
                                if (!(itemold.Equals(smkingset)))
                                {
                                    // A pair is recorded exactly when the two SmokingSolId values
                                    // differ. The count tests decide nothing beyond that.
                                    if (itemold.Count != smkingset.Count || itemOld.SmokingSolId != itemNew.SmokingSolId)
                                    {
                                        if (itemold.Count != smkingset.Count && itemOld.SmokingSolId != itemNew.SmokingSolId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.SmokingSolId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.SmokingSolId });
                                        }
                                        else if (itemold.Count == smkingset.Count && itemOld.SmokingSolId != itemNew.SmokingSolId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.SmokingSolId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.SmokingSolId });
                                        }
                                    }

                                }
                            }
                        }

                        var newSmokingArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                        var oldSmokingArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                        var SmokingArr = smkingset.Select(p => p.SmokingSolId).ToList();
                        var oldMinusNew = oldSmokingArr.Except(SmokingArr);
                        // transaction4 is begun only when there are ids to delete. With no removed
                        // ids, it is never opened.
                        if (oldMinusNew.Count() > 0)
                        {
                            try
                            {
                                transaction4 = Common.sOffline.BeginTransaction();
                                foreach (var Smokingitem in oldMinusNew)
                                {


                                    if (Common.NewCustomer)
                                    {
                                        IList<Temp_OutletwiseSmokingSolution> smokinglist = Common.sOffline.LoadAll<Temp_OutletwiseSmokingSolution>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.SmokingSolId == Smokingitem).ToList();
                                        if (smokinglist != null)
                                        {
                                            for (int i = 0; i < smokinglist.Count; i++)
                                            {
                                                sof.Delete(smokinglist[i], transaction4);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        IList<Temp_OutletwiseSmokingSolution> smokinglist = Common.sOffline.LoadAll<Temp_OutletwiseSmokingSolution>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.SmokingSolId == Smokingitem).ToList();
                                        if (smokinglist != null)
                                        {
                                            for (int i = 0; i < smokinglist.Count; i++)
                                            {
                                                sof.Delete(smokinglist[i], transaction4);
                                            }
                                        }
                                    }
                                }
                                // The deletes commit here on their own. For example, replacing {1}
                                // with {2} deletes 1 now; if the insert of 2 then fails in
                                // transaction5, neither row remains.
                                transaction4.Commit();
                            }
                            catch
                            {
                                // A failed delete is rolled back, and the insert step below still
                                // runs.
                                transaction4.Rollback();
                            }
                        }
                        try
                        {
                            transaction5 = Common.sOffline.BeginTransaction();
                            // If smkingset is empty, nothing is inserted, but transaction5 is
                            // still committed.
                            if (smkingset.Count > 0)
                            {
                                // The insert step runs even after a failed delete step, so new ids
                                // can be added next to old rows that could not be removed.
                                if (smkingset != itemold && (smkingset.Equals(itemold) == false | smkingset.Equals(itemold) == false))
                                {
                                    foreach (ListSelectedSmokingSol itemNew in smkingset)
                                    {
                                        Temp_OutletwiseSmokingSolution ls = Common.sOffline.Cast<Temp_OutletwiseSmokingSolution>()
                                                   .Where(ca => ca.OTNo == Common.intCustomerId && ca.SmokingSolId == itemNew.SmokingSolId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                                        if (ls == null)
                                        {
                                            ls = new Temp_OutletwiseSmokingSolution();
                                            ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                            ls.SmokingSolId = itemNew.SmokingSolId;
                                            ls.UserId = Common.UserId;
                                            ls.Syncable = true;
                                            ls.Active = true;
                                            ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                            ls.ZENVAROAccId = Common.ZENVAROAccId;
                                            Common.sOffline.StoreObject(ls, transaction5);
                                        }
                                    }

                                }
                            }
                            transaction5.Commit();

                        }
                        catch
                        {
                            // This rollback undoes only the inserts. Deletes already committed in
                            // transaction4 stay.
                            transaction5.Rollback();
                        }
                    }
                        else
                        {
                            // NA path. SmokingSolId 0 marks "none", in its own transaction6.
                            try
                            {
                                transaction6 = Common.sOffline.BeginTransaction();
                                Temp_OutletwiseSmokingSolution ls = Common.sOffline.Cast<Temp_OutletwiseSmokingSolution>()
                                    .Where(ca => ca.OTNo == Common.intCustomerId && ca.SmokingSolId == 0 && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                                if (ls == null)
                                {
                                    ls = new Temp_OutletwiseSmokingSolution();
                                    ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                    ls.SmokingSolId = 0;
                                    ls.UserId = Common.UserId;
                                    ls.Syncable = true;
                                    ls.Active = true;
                                    ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                    ls.ZENVAROAccId = Common.ZENVAROAccId;
                                    Common.sOffline.StoreObject(ls, transaction6);
                                }
                                transaction6.Commit();
                            }
                            catch
                            {
                                transaction6.Rollback();
                            }
                        
                    }
                }
                // Communication options follow the smoking pattern: deletes in transaction7,
                // inserts in transaction8, and the NA row in transaction9. The id is stored in
                // OPPId.
                if (!Common.flgStatus)
                {
                    if (NACommuniOpp != 0)
                    {

                        // The earlier selection comes back as ListSelectedCommunicationOpp, the
                        // same type as sets4, and CommunicationOppId is compared on both sides.
                        ObservableCollection<ListSelectedCommunicationOpp> itemold = getDataByOutletWiseComm(Common.intCustomerId);
                        ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                        ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                        foreach (ListSelectedCommunicationOpp itemOld in itemold)
                        {
                            foreach (ListSelectedCommunicationOpp itemNew in sets4)
                            {
                                if (!(itemold.Equals(sets4)))
                                {
                                    // For example, old {1,2} and new {1,2}: the pairs (1,2) and
                                    // (2,1) record both old ids, but subtracting the new ids
                                    // leaves nothing, so no row is deleted.
                                    if (itemold.Count != sets4.Count || itemOld.CommunicationOppId != itemNew.CommunicationOppId)
                                    {
                                        if (itemold.Count != sets4.Count && itemOld.CommunicationOppId != itemNew.CommunicationOppId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.CommunicationOppId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.CommunicationOppId });
                                        }
                                        else if (itemold.Count == sets4.Count && itemOld.CommunicationOppId != itemNew.CommunicationOppId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.CommunicationOppId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.CommunicationOppId });
                                        }
                                    }

                                }
                            }
                        }

                        var newcomArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                        var oldComArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                        var ComArr = sets4.Select(p => p.CommunicationOppId).ToList();
                        var oldMinusNew = oldComArr.Except(ComArr);
                        if (oldMinusNew.Count() > 0)
                        {
                            try
                            {
                                // As with smoking solutions, transaction7 is opened only when
                                // there is at least one id to delete.
                                transaction7 = Common.sOffline.BeginTransaction();
                                
                                    foreach (var comitem in oldMinusNew)
                                    {


                                        if (Common.NewCustomer)
                                        {
                                            IList<Temp_OutletwiseCommunicationOpp> comlist = Common.sOffline.LoadAll<Temp_OutletwiseCommunicationOpp>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.OPPId == comitem).ToList();
                                            if (comlist != null)
                                            {
                                                for (int i = 0; i < comlist.Count; i++)
                                                {
                                                    sof.Delete(comlist[i], transaction7);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            IList<Temp_OutletwiseCommunicationOpp> comlist = Common.sOffline.LoadAll<Temp_OutletwiseCommunicationOpp>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.OPPId == comitem).ToList();
                                            if (comlist != null)
                                            {
                                                for (int i = 0; i < comlist.Count; i++)
                                                {
                                                    sof.Delete(comlist[i], transaction7);
                                                }
                                            }
                                        }
                                    }
                                    transaction7.Commit();
                                
                                
                            }
                            catch
                            {
                                transaction7.Rollback();
                            }
                        }


                       
                            try
                            {
                                // transaction8 is begun whether or not the delete step succeeded,
                                // and it commits with no writes when sets4 is empty.
                                transaction8 = Common.sOffline.BeginTransaction();

                                if (sets4.Count > 0)
                                {
                                    if (sets4 != itemold && (sets4.Equals(itemold) == false | sets4.Equals(itemold) == false))
                                    {
                                        foreach (ListSelectedCommunicationOpp itemNew in sets4)
                                        {
                                            Temp_OutletwiseCommunicationOpp ls = Common.sOffline.Cast<Temp_OutletwiseCommunicationOpp>()
                                                       .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.OPPId == itemNew.CommunicationOppId).FirstOrDefault();
                                            if (ls == null)
                                            {
                                                ls = new Temp_OutletwiseCommunicationOpp();
                                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                                ls.OPPId = itemNew.CommunicationOppId;
                                                ls.UserId = Common.UserId;
                                                ls.Syncable = true;
                                                ls.Active = true;
                                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                                Common.sOffline.StoreObject(ls, transaction8);
                                            }
                                        }
                                    }
                                }
                                transaction8.Commit();
                            }
                            catch
                            {
                                transaction8.Rollback();
                            }
                       
                    }
                        else
                        {
                            try
                            {
                                // transaction9 is the only transaction on the NA path, so earlier
                                // communication rows for the day are not deleted.
                                transaction9 = Common.sOffline.BeginTransaction();
                                Temp_OutletwiseCommunicationOpp ls = Common.sOffline.Cast<Temp_OutletwiseCommunicationOpp>()
                                        .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.OPPId == 0).FirstOrDefault();

                                if (ls == null)
                                {
                                    ls = new Temp_OutletwiseCommunicationOpp();
                                    ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                    ls.OPPId = 0;
                                    ls.UserId = Common.UserId;
                                    ls.Syncable = true;
                                    ls.Active = true;
                                    ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                    ls.ZENVAROAccId = Common.ZENVAROAccId;
                                    Common.sOffline.StoreObject(ls, transaction9);
                                }
                                transaction9.Commit();
                            }
                            catch 
                            {
                                transaction9.Rollback();
                            }

                        
                    }
                }
                // Authority assessments have no NA flag, so they are always reconciled unless
                // Common.flgStatus is set. An empty sets2 inserts nothing, and it deletes nothing
                // either, because the diff loop never runs without new items.
                if (!Common.flgStatus)
                {
                    // getDataByAuthority is called on every save where Common.flgStatus is clear,
                    // even when sets2 is empty.
                    ObservableCollection<ListOutletWiseAuthorityAssessment> itemold = getDataByAuthority(Common.intCustomerId);
                    ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                    ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                    foreach (ListOutletWiseAuthorityAssessment itemOld in itemold)
                    {
                        foreach (ListSelectedAuthorityAssest itemNew in sets2)
                        {
                            if (!(itemold.Equals(sets2)))
                            {
                                // For example, old {4,9} and new {4,6}: the pairs (4,6), (9,4) and
                                // (9,6) record 4 and 9. Subtracting {4,6} leaves 9, whose row is
                                // deleted. Below, 6 is inserted, and 4 is skipped if its row
                                // exists.
                                if (itemold.Count != sets2.Count || itemOld.AuthorityId != itemNew.AuthorityAssestId)
                                {
                                    if (itemold.Count != sets2.Count && itemOld.AuthorityId != itemNew.AuthorityAssestId)
                                    {
                                        OldAdded.Add(new SelectedProducts { ProductId = itemNew.AuthorityAssestId });
                                        newDeleted.Add(new SelectedProducts { ProductId = itemOld.AuthorityId });
                                    }
                                    else if (itemold.Count == sets2.Count && itemOld.AuthorityId != itemNew.AuthorityAssestId)
                                    {
                                        OldAdded.Add(new SelectedProducts { ProductId = itemNew.AuthorityAssestId });
                                        newDeleted.Add(new SelectedProducts { ProductId = itemOld.AuthorityId });
                                    }
                                }

                            }
                        }
                    }

                    var newauthArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                    var oldauthArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                    var authArr = sets2.Select(p => p.AuthorityAssestId).ToList();
                    // The old list reports these ids as AuthorityId. The deletes below match them
                    // against AuthoAssesmentId on the stored rows.
                    var oldMinusNew = oldauthArr.Except(authArr);
                    if (oldMinusNew.Count() > 0)
                    {
                        try
                        {
                            transaction10 = Common.sOffline.BeginTransaction();
                            
                                foreach (var authitem in oldMinusNew)
                                {

                                    if (Common.NewCustomer)
                                    {
                                        IList<Temp_OutletwiseAuthorityAssesment> authlist = Common.sOffline.LoadAll<Temp_OutletwiseAuthorityAssesment>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.AuthoAssesmentId == authitem).ToList();
                                        if (authlist != null)
                                        {
                                            for (int i = 0; i < authlist.Count; i++)
                                            {
                                                sof.Delete(authlist[i], transaction10);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        IList<Temp_OutletwiseAuthorityAssesment> authlist = Common.sOffline.LoadAll<Temp_OutletwiseAuthorityAssesment>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.AuthoAssesmentId == authitem).ToList();
                                        if (authlist != null)
                                        {
                                            for (int i = 0; i < authlist.Count; i++)
                                            {
                                                sof.Delete(authlist[i], transaction10);
                                            }
                                        }
                                    }
                                }
                                transaction10.Commit();
                            
                        }
                        catch
                        {
                            transaction10.Rollback();
                        }
                        }
                         // Both sides of the && below are the same test. Inserts are matched on
                         // AuthoAssesmentId and visit day.
                         try
                            {
                                // transaction11 starts even when the delete step failed or was
                                // skipped, and it commits with no writes when sets2 is empty.
                                transaction11 = Common.sOffline.BeginTransaction();
                                if (sets2.Count > 0)
                                {
                                    if (sets2.Equals(itemold) == false && sets2.Equals(itemold) == false)
                                    {
                                        foreach (ListSelectedAuthorityAssest itemNew in sets2)
                                        {
                                            Temp_OutletwiseAuthorityAssesment ls = Common.sOffline.Cast<Temp_OutletwiseAuthorityAssesment>()
                                                       .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.AuthoAssesmentId == itemNew.AuthorityAssestId).FirstOrDefault();
                                            if (ls == null)
                                            {
                                                ls = new Temp_OutletwiseAuthorityAssesment();
                                                ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                                ls.AuthoAssesmentId = itemNew.AuthorityAssestId;
                                                ls.UserId = Common.UserId;
                                                ls.Syncable = true;
                                                ls.Active = true;
                                                ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                                ls.ZENVAROAccId = Common.ZENVAROAccId;
                                                Common.sOffline.StoreObject(ls, transaction11);
                                            }
                                        }
                                    }
                                }
                                transaction11.Commit();
                            }
                            catch
                            {
                                transaction11.Rollback();
                            }
                        
                    
                }
                // Languages are skipped when set3 is null. A null list for any other section
                // throws inside that section's try and rolls it back. Sections that have their own
                // try around the diff are the exception: there, a throw while building the diff,
                // which is outside the try, escapes to the outer catch and ends the method.
                if ((set3 != null))
                {
                    if (!Common.flgStatus)
                    {
                        // The earlier languages come back as ListOutletWiseLanguage. Their
                        // LanguageId is compared directly with LanguageId on the new items.
                        ObservableCollection<ListOutletWiseLanguage> itemold = getDataByOutletWiseLang(Common.intCustomerId);
                        ObservableCollection<SelectedProducts> newDeleted = new ObservableCollection<SelectedProducts>();
                        ObservableCollection<SelectedProducts> OldAdded = new ObservableCollection<SelectedProducts>();

                        foreach (ListOutletWiseLanguage itemOld in itemold)
                        {
                            foreach (ListSelectedLanguage itemNew in set3)
                            {
                                if (!(itemold.Equals(set3)))
                                {
                                    // For example, old {3} and new {} never enter the inner loop,
                                    // so language 3 keeps its row for the day even though it is no
                                    // longer selected.
                                    if (itemold.Count != set3.Count || itemOld.LanguageId != itemNew.LanguageId)
                                    {
                                        if (itemold.Count != set3.Count && itemOld.LanguageId != itemNew.LanguageId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.LanguageId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.LanguageId });
                                        }
                                        else if (itemold.Count == set3.Count && itemOld.LanguageId != itemNew.LanguageId)
                                        {
                                            OldAdded.Add(new SelectedProducts { ProductId = itemNew.LanguageId });
                                            newDeleted.Add(new SelectedProducts { ProductId = itemOld.LanguageId });
                                        }
                                    }

                                }
                            }
                        }

                        var newlanArr = OldAdded.Distinct(new ItemsComparer()).Select(t => t.ProductId).ToList();
                        var oldlanArr = newDeleted.Distinct(new ItemsComparer()).Select(p => p.ProductId).ToList();
                        var lanArr = set3.Select(p => p.LanguageId).ToList();
                        var oldMinusNew = oldlanArr.Except(lanArr);
                        if (oldMinusNew.Count() > 0)
                        {
                            try
                            {
                                // As in the sections above, the language deletes get their own
                                // transaction, which is opened only when at least one id is
                                // removed.
                                transaction12 = Common.sOffline.BeginTransaction();
                                
                                    foreach (var lanitem in oldMinusNew)
                                    {

                                        if (Common.NewCustomer)
                                        {
                                            IList<Temp_OutletwiseLanguage> langslist = Common.sOffline.LoadAll<Temp_OutletwiseLanguage>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.LanguageId == lanitem).ToList();
                                            if (langslist != null)
                                            {
                                                for (int i = 0; i < langslist.Count; i++)
                                                {
                                                    sof.Delete(langslist[i], transaction12);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            IList<Temp_OutletwiseLanguage> langslist = Common.sOffline.LoadAll<Temp_OutletwiseLanguage>().Where(ct => ct.OTNo == Common.intCustomerId && ct.ZENVAROAccId == Common.ZENVAROAccId && Convert.ToDateTime(ct.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ct.LanguageId == lanitem).ToList();
                                            if (langslist != null)
                                            {
                                                for (int i = 0; i < langslist.Count; i++)
                                                {
                                                    sof.Delete(langslist[i], transaction12);
                                                }
                                            }
                                        }

                                    }
                                    transaction12.Commit();
                                
                            }
                            catch
                            {
                                transaction12.Rollback();
                            }
                        }
                        // Language inserts go in transaction13, apart from the deletes in
                        // transaction12.
                        try
                        {
                            transaction13 = Common.sOffline.BeginTransaction();
                            if (set3.Count > 0)
                            {
                                if (set3.Equals(itemold) == false && set3.Equals(itemold) == false)
                                {
                                    foreach (ListSelectedLanguage itemNew in set3)
                                    {
                                        Temp_OutletwiseLanguage ls = Common.sOffline.Cast<Temp_OutletwiseLanguage>()
                                                       .Where(ca => ca.OTNo == Common.intCustomerId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date && ca.LanguageId == itemNew.LanguageId).FirstOrDefault();
                                        if (ls == null)
                                        {
                                            ls = new Temp_OutletwiseLanguage();
                                            ls.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                            ls.LanguageId = itemNew.LanguageId;
                                            ls.UserId = Common.UserId;
                                            ls.Syncable = true;
                                            ls.Active = true;
                                            ls.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                            ls.ZENVAROAccId = Common.ZENVAROAccId;
                                            Common.sOffline.StoreObject(ls, transaction13);
                                        }
                                    }
                                }
                            }
                            transaction13.Commit();

                        }
                        catch
                        {
                            transaction13.Rollback();
                        }
                    }
                }
                // Own-product volumes are upserted per ItemId for the visit day. Rows are never
                // deleted here, so an item missing from itemslist keeps its earlier volumes.
                try
                {
                    // All own-product volume writes share transaction14. One failing store rolls
                    // back every item in the list, including the ones already updated earlier in
                    // the loop.
                    transaction14 = Common.sOffline.BeginTransaction();
                    
                        // For example, an item with ItemId 5, RetailVol 100 and WholesaleVol 30
                        // overwrites the day's row for item 5, or creates one if none exists.
                        foreach (ListItemsSummery i in itemslist)
                        {
                            // This lookup ignores ZENVAROAccId. A row stored under another account for
                            // the same customer, item and day would be updated and moved to the
                            // current account.
                            Temp_OutletByVol Old = Common.sOffline.Cast<Temp_OutletByVol>()
                                         .Where(ca => ca.OTNo == Common.intCustomerId && ca.ItemMasterId == i.ItemId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();

                            if (Old != null)
                            {
                                // An update keeps the row's stored OTNo, ItemMasterId, Syncable
                                // and Active values, and overwrites the volumes, user, visit date
                                // and account.
                                Old.RetailVol = i.RetailVol;
                                Old.WholesaleVol = i.WholesaleVol;
                                // An entry with ItemId 13 in itemslist finds the row written by
                                // the product-handle step and replaces its Common.strUserName with
                                // Common.UserId.
                                Old.UserId = Common.UserId;
                                Old.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                Old.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(Old, transaction14);
                                // Common.chkUpdated is set only when an existing row was
                                // overwritten. It is not reset here.
                                Common.chkUpdated = true;
                            }
                            else
                            {
                                Old = new Temp_OutletByVol();
                                Old.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                Old.ItemMasterId = i.ItemId;
                                Old.RetailVol = i.RetailVol;
                                Old.WholesaleVol = i.WholesaleVol;
                                Old.UserId = Common.UserId;
                                Old.Syncable = true;
                                Old.Active = true;
                                Old.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                Old.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(Old, transaction14);
                            }

                        }
                    
                    transaction14.Commit();
                }
                catch 
                {
                    // A failure here is dropped after the rollback. The competitor step and the
                    // flushes below still run.
                    transaction14.Rollback();
                }
                        
                // Competitor volumes are upserted per CompItemId in the same way, under
                // transaction15.
                try
                {
                    // transaction15 is separate from transaction14, so competitor volumes can
                    // commit even when own-product volumes rolled back.
                    transaction15 = Common.sOffline.BeginTransaction();
                    
                        foreach (ListCompetitorVA i in competitorlist)
                        {
                            // The lookup matches CompetitorId against the list's CompItemId for
                            // the customer and day, again without ZENVAROAccId.
                            Temp_CompetitorVol Old = Common.sOffline.Cast<Temp_CompetitorVol>()
                                         .Where(ca => ca.OTNo == Common.intCustomerId && ca.CompetitorId == i.CompItemId && Convert.ToDateTime(ca.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date).FirstOrDefault();
                            if (Old != null)
                            {
                                Old.RetailVol = i.RetailVol;
                                Old.WholesaleVol = i.WholesaleVol;
                                Old.UserId = Common.UserId;
                                Old.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                Old.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(Old, transaction15);
                                // Both volume steps set chkUpdated. After the call, a true value
                                // means at least one own-product or competitor row was
                                // overwritten, or that it was already true before.
                                Common.chkUpdated = true;

                            }
                            else
                            {

                                Old = new Temp_CompetitorVol();
                                Old.OTNo = "C" + Common.UserId + getCustomerNoInt().ToString();
                                Old.CompetitorId = i.CompItemId;
                                Old.RetailVol = i.RetailVol;
                                Old.WholesaleVol = i.WholesaleVol;
                                Old.UserId = Common.UserId;
                                Old.Syncable = true;
                                Old.Active = true;
                                Old.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                                Old.ZENVAROAccId = Common.ZENVAROAccId;
                                Common.sOffline.StoreObject(Old, transaction15);
                            }

                        }

                    
                    transaction15.Commit();
                }
                catch 
                {
                    transaction15.Rollback();
                }
                        
                // All three database handles are flushed after every section has committed or
                // rolled back. updateNumber() runs last, after every row has taken its OTNo from
                // getCustomerNoInt().
                Common.sOffline.Flush();
                // If any flush throws, the exception goes through the outer catch to the caller.
                // By then, every section transaction has already committed or rolled back.
                sof.Flush();
                sof2.Flush();
                // updateNumber() is reached only when all three flushes succeed.
                updateNumber();

            }
            catch (Exception ex)
            {
                // The caught exception is rethrown unchanged, with its original stack trace.
                throw;
            }
            // 0 is the only value this method returns. A section failure that was rolled back and
            // dropped still returns 0, and only an escaping exception signals an error.
            return 0;
         
        }
    }
}
