/*
 * Reads and updates outlet (customer) records in the offline store Common.sOffline for the
 * data-collection view model. Customer numbers come from the Config row matching Common.UserId and
 * Common.ZENVAROAccId, and its NextCusNo counter is advanced by updateNextCustomerID or
 * updateNumber. getCustomerDetails and the getDataBy... methods copy the rows for one OTNo into
 * view-model ObservableCollection fields. Each of these methods clears its collection first, so
 * every call refills and returns the same instance. getVAItems and getCompetitorVAItems pair
 * active master entries with the volumes stored for Common.intCustomerId, using zero where none
 * exist.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TORVANEX;
using Plugin.DeviceInfo;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Plugin.Battery.Abstractions;
using Plugin.Connectivity;
using Plugin.Battery;
using Sqo.Transactions;
using Sqo;

namespace RalbeTo.ViewModel
{
    partial class DataCollectionViewModel
    {
        /// <summary>
        /// For a new customer, builds the number from the matching Config; otherwise returns
        /// Common.intCustomerId as text. If several Config rows match, the last one wins, and when
        /// none match an empty string is returned.
        /// </summary>
        string getCustomerNo()
        {
            string intCusNo = "";

            if (Common.NewCustomer)
            {
                var config = Common.sOffline.Cast<Config>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId);
                foreach (Config cus in config)
                {
                    // The string and int are concatenated as text, not added: a trimmed UserId
                    // "U7" with NextCusNo 42 gives "U742".
                    intCusNo = cus.UserId.Trim() + cus.NextCusNo;
                }
            }
            else
            {
                intCusNo = Common.intCustomerId.ToString();
            }

            return intCusNo;
        }

        /// <summary>
        /// Returns NextCusNo from the last Config matching the current user and ZENVAROAccId, or 0
        /// when none match. Both branches run the same query, so the result is the same whatever
        /// Common.NewCustomer holds.
        /// </summary>
        int getCustomerNoInt()
        {
            int intCusNo = 0;

            if (Common.NewCustomer)
            {
                var config = Common.sOffline.Cast<Config>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId);
                foreach (Config cus in config)
                {
                    intCusNo = cus.NextCusNo;
                }
            }
            else
            {
                var config = Common.sOffline.Cast<Config>().Where(c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId);
                foreach (Config cus in config)
                {
                    intCusNo = cus.NextCusNo;
                }
            }

            return intCusNo;
        }
        /// <summary>
        /// Adds one to NextCusNo on every matching Config and stores each row as it goes, without a
        /// transaction. Any exception is swallowed, so rows stored before a failure stay
        /// incremented and the caller is not told.
        /// </summary>
        public void updateNextCustomerID(string strFieldNo)
        {
            try
            {
                // ToList reads all matching rows before the loop starts storing changes back to
                // the same store.
                var config = Common.sOffline.LoadAll<Config>().Where
                    (c => c.UserId == Common.UserId && c.ZENVAROAccId == Common.ZENVAROAccId).ToList<Config>();

                foreach (Config uni in config)
                {
                    uni.NextCusNo = uni.NextCusNo + 1;
                    Common.sOffline.StoreObject(uni);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns how many OutletInfo rows carry this OTNo: 0 when none, and more than 1 when the
        /// number is duplicated.
        /// </summary>
        public int getCustomerExist(string OTNo)
        {
            return Common.sOffline.Cast<OutletInfo>().Where(oli => oli.OTNo == OTNo).ToList().Count();

        }
        /// <summary>
        /// Returns the Title of the last CcTitle whose Id matches, or an empty string when none
        /// does.
        /// </summary>
        public string getCustomerTitle(int id)
        {

            string Description = "";
            var oc = Common.sOffline.Cast<CcTitle>().Where(q => q.Id == id).ToList();

            foreach (CcTitle b in oc)
            {
                Description = b.Title;
            }

            return Description;
        }
        /// <summary>
        /// Returns the Name of the last District whose Id matches, or an empty string when none
        /// does.
        /// </summary>
        public string getDistrict1(int id)
        {

            string Description = "";
            var oc = Common.sOffline.Cast<District>().Where(q => q.Id == id).ToList();

            foreach (District b in oc)
            {
                Description = b.Name;
                int provinceId = (int)b.ProvinceId;
            }

            return Description;
        }
        /// <summary>
        /// Refills customerData with one CustomerData for each OutletInfo row with this OTNo.
        /// Missing strings and null nullable values are first replaced with defaults on the loaded
        /// objects, and this method does not store them back. An exception ends the loop silently,
        /// and the collection is returned with whatever rows had been added by then.
        /// </summary>
        public ObservableCollection<CustomerData> getCustomerDetails(string OTNo)
        {
            try
            {
                // Clearing first drops entries left over from an earlier OTNo, because the same
                // collection instance is reused.
                customerData.Clear();
                var outData = Common.sOffline.Cast<OutletInfo>().Where(oli => oli.OTNo == OTNo).ToList();

              foreach (OutletInfo b in outData)
                {

                    if (string.IsNullOrEmpty(b.OTVillage))
                    {
                        b.OTVillage = "";
                    }
                    if (string.IsNullOrEmpty(b.OTAddress))
                    {
                        b.OTAddress = "";
                    }
                    if (string.IsNullOrEmpty(b.OTTown))
                    {
                        b.OTTown = "";
                    }

                    if (string.IsNullOrEmpty(b.Market))
                    {
                        b.Market = "";
                    }
                    if (string.IsNullOrEmpty(b.SubRoute))
                    {
                        b.SubRoute = "";
                    }
                    if (string.IsNullOrEmpty(b.OTName))
                    {
                        b.OTName = "";
                    }
                    // Casting a null Nullable<int> or Nullable<bool> throws
                    // InvalidOperationException. Defaulting each field to 0 or false here lets the
                    // casts in the initializer below succeed.
                    if (!b.CCTitle.HasValue)
                    {
                        b.CCTitle = 0;
                    }
                    if (!b.OTProvince.HasValue)
                    {
                        b.OTProvince = 0;
                    }
                    if (!b.OTASUShare.HasValue)
                    {
                        b.OTASUShare = 0;
                    }
                    if (!b.OTPeri.HasValue)
                    {
                        b.OTPeri = 0;
                    }
                    if (!b.MCDisplay.HasValue)
                    {
                        b.MCDisplay = 0;
                    }
                    if (!b.MCCounter.HasValue)
                    {
                        b.MCCounter = 0;
                    }
                    if (!b.OTDistrict.HasValue)
                    {
                        b.OTDistrict = 0;
                    }
                    if (!b.OTGeoLoc.HasValue)
                    {
                        b.OTGeoLoc = 0;
                    }
                    if (!b.OTStatus.HasValue)
                    {
                        b.OTStatus = 0;
                    }
                    if (!b.CCEthnicity.HasValue)
                    {
                        b.CCEthnicity = 0;
                    }

                    if (!b.ShopperChannel.HasValue)
                    {
                        b.ShopperChannel = 0;
                    }

                    if (!b.Channel.HasValue)
                    {
                        b.Channel = 0;
                    }
                    if (!b.LoyaltyProgram.HasValue)
                    {
                        b.LoyaltyProgram = 0;
                    }

                    if (!b.OTVisitFrequnce.HasValue)
                    {
                        b.OTVisitFrequnce = 0;
                    }

                    if (!b.CCLanguageSin.HasValue)
                    {
                        b.CCLanguageSin = false;
                    }
                    if (!b.CCLanguageEng.HasValue)
                    {
                        b.CCLanguageEng = false;
                    }
                    if (!b.CCLanguageTam.HasValue)
                    {
                        b.CCLanguageTam = false;
                    }
                    if (!b.SeatingArrangements.HasValue)
                    {
                        b.SeatingArrangements = false;
                    }
                    if (string.IsNullOrEmpty(b.PBBat))
                    {
                        b.PBBat = "0";
                    }
                    if (string.IsNullOrEmpty(b.PBThirdParty))
                    {
                        b.PBThirdParty = "0";
                    }
                    if (string.IsNullOrEmpty(b.Extra1))
                    {
                        b.Extra1 = "";
                    }
                    if (string.IsNullOrEmpty(b.Extra2))
                    {
                        b.Extra2 = "";
                    }

                    // Distributor, OTTelNo, CCFirstName and CCTpLand are copied without defaults,
                    // so they may be null. Extra1 and Extra2 become OutletName and Town.
                    customerData.Add(new CustomerData
                    {
                        CusAddress = b.OTAddress,
                        CusTown = b.OTTown,
                        CusMarket = b.Market,
                        CusRoute = b.SubRoute,
                        CusVillage = b.OTVillage,
                        CusOutlet = b.OTName,
                        CusProvince = (int)b.OTProvince,
                        CusDistributor = b.Distributor,
                        CusTelNo = b.OTTelNo,
                        CusCallingName = b.CCFirstName,
                        CusTelephone = b.CCTpLand,
                        CusTitle = (int)b.CCTitle,
                        AsuShare = (int)b.OTASUShare,
                        OTPeri = (int)b.OTPeri,
                        McDisplay = (int)b.MCDisplay,
                        McCounter = (int)b.MCCounter,
                        CusDistrict = (int)b.OTDistrict,
                        CusGeo = (int)b.OTGeoLoc,
                        CusStatus = (int)b.OTStatus,
                        CusEthnicity = (int)b.CCEthnicity,
                        CusSinhala = (bool)b.CCLanguageSin,
                        CusEnglish = (bool)b.CCLanguageEng,
                        CusTamil = (bool)b.CCLanguageTam,
                        ShopperChannel = (int)b.ShopperChannel,
                        SeatingArrangement = (bool)b.SeatingArrangements,
                        OutletType = (int)b.Channel,
                        Loyalty=(int)b.LoyaltyProgram,
                        VisitFrequency=(int)b.OTVisitFrequnce,
                        BAT= b.PBBat,
                        ThirdParty = Convert.ToDouble(b.PBThirdParty),
                        OutletName = b.Extra1,
                        Town = b.Extra2

                    });
                }
            }

            catch
            {

            }
            // The returned collection is the shared field itself, not a copy.
            return customerData;
        }
        /// <summary>
        /// Adds one to NextCusNo on the first Config matching the user and ZENVAROAccId inside the
        /// transaction held in trans, so 42 becomes 43. If no Config matches, cf is null and the
        /// access throws. The transaction is then rolled back and nothing changes.
        /// </summary>
        public void updateNumber()
        {
            trans = Common.sOffline.BeginTransaction();
            string userid = Common.UserId;
            try
            {
                Config cf = Common.sOffline.Cast<Config>().Where(con => con.UserId == userid && con.ZENVAROAccId == Common.ZENVAROAccId).FirstOrDefault();
                int intClusNo = Convert.ToInt32(cf.NextCusNo) + 1;
                cf.NextCusNo = intClusNo;
                Common.sOffline.StoreObject(cf, trans);
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
            }
        }
        /// <summary>
        /// Marks the outlet for Common.intCustomerId as deleted instead of removing its row. It
        /// sets Deleted and Confirm, clears New, and stamps the version string, current GPS
        /// position, user and the given time. It then updates the row in a transaction and flushes.
        /// A failure after the transaction begins rolls it back.
        /// </summary>
        public void RemoveOutlet(DateTime LastModifiedDateTime)
        {
            try
            {
                transaction = Common.sOffline.BeginTransaction();
                var conv = Common.sOffline.Cast<OutletInfo>().Where(ou => ou.OTNo == Common.intCustomerId.ToString()).FirstOrDefault();
                // Names the field UpdateObjectBy matches on, so the stored object with the same
                // OTNo is overwritten rather than added as a new one.
                string[] rx = { "_OTNo" };

                if (conv != null)
                {
                    conv.Deleted = true;
                    conv.Confirm = true;
                    conv.New = false;
                    // Slash-joins app version, battery percentage and database size into a single
                    // Version value.
                    conv.Version = (Common.AppVersion + "/" + Common.batterypercentage + "/" + Common.strDatabasesize);
                    // float.Parse throws on a null or non-numeric coordinate string, which sends
                    // control to the rollback.
                    conv.GPSLat = float.Parse(Common.gpsset.glat);
                    conv.GPSLong = float.Parse(Common.gpsset.glong);
                    conv.LastModifiedBy = Common.UserId;
                    conv.LastModifiedDateTime = LastModifiedDateTime;

                }
                Common.sOffline.UpdateObjectBy(conv, transaction, rx);
                transaction.Commit();
                // Flush runs only after a successful commit.
                Common.sOffline.Flush();
            }
            catch
            {
                transaction.Rollback();

            }
        }

        //Outlet
        public ObservableCollection<ListOutletWiseCanvassing> getDataByCanvassing(string OutletNo)
        {
            // Lists every OutletwiseCanvassBy row for the outlet, active or not, keeping the
            // Active flag so the caller can tell them apart. The store is not filtered by account
            // here.
            listOutletWiseCanvass.Clear();
            var names = from r in Common.sOffline.Cast<OutletwiseCanvassBy>()
                        where r.OTNo == OutletNo
                        select new { r.CanvassById, r.Active };

            foreach (var s in names)
            {
                listOutletWiseCanvass.Add(new ListOutletWiseCanvassing { CanvassId = s.CanvassById, Active = s.Active});
            }
            return listOutletWiseCanvass;
        }

        //Outlet
        public ObservableCollection<ListOutletWiseOtherProducts> getDataByOtherProducts(string OutletNo)
        {
            listOutletWiseOtherProducts.Clear();
            // Keeps only active rows for the current account whose VisitDate falls on the same
            // calendar day as Common.strTransactionDate; the time of day is ignored. A value
            // Convert.ToDateTime cannot parse throws, and no catch here stops it from reaching the
            // caller.
            var names = from oP in Common.sOffline.Cast<OutletwiseOtherProducts>()
                        where oP.OTNo == OutletNo && oP.ZENVAROAccId == Common.ZENVAROAccId && oP.Active == true && Convert.ToDateTime(oP.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                        select new { oP.OtherProductsId, oP.OTNo, oP.Active };

            int ss = names.Count();
            foreach (var s in names)
            {
                listOutletWiseOtherProducts.Add(new ListOutletWiseOtherProducts { OtherProduct = s.OtherProductsId, Active = s.Active});
            }
            return listOutletWiseOtherProducts;
        }
        //Outlet
        public ObservableCollection<ListOutletWiseAuthorityAssessment> getDataByAuthority(string OutletNo)
        {
            listOutletWiseAuthority.Clear();
            // Filtered the same way as getDataByOtherProducts: same outlet, same account, active
            // rows only, and the visit date on the transaction day.
            var names = from oP in Common.sOffline.Cast<OutletwiseAuthorityAssesment>()
                        where oP.OTNo == OutletNo && oP.ZENVAROAccId == Common.ZENVAROAccId && oP.Active == true && Convert.ToDateTime(oP.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date
                        select oP;

            int ss = names.Count();
            foreach (var s in names)
            {

                // Only the assessment id is carried over to the list entry.
                listOutletWiseAuthority.Add(new ListOutletWiseAuthorityAssessment { AuthorityId = s.AuthoAssesmentId });
            }
            return listOutletWiseAuthority;
        }
        //Outlet
        public ObservableCollection<ListProductHandle> getDataByProductHandle(string OutletNo)
        {
            listOutletWiseProductHandle.Clear();
            // Takes every OutletwiseProductHandle row for the outlet, with no account or Active
            // filter. The Active flag is copied so inactive handles stay distinguishable.
            var names = from ph in Common.sOffline.Cast<OutletwiseProductHandle>()
                        where ph.OTNo == OutletNo
                        select new { ph.ProductHandleId, ph.Active };

            foreach (var s in names)
            {
                listOutletWiseProductHandle.Add(new ListProductHandle { Id = s.ProductHandleId, Active = s.Active});
            }
            return listOutletWiseProductHandle;
        }
        //Outlet
        public ObservableCollection<ListSelectedSmokingSol> getDataBySmokingSol(string OutletNo)
        {
            listOutletWiseSmokingSol.Clear();
            // Every row for the outlet becomes an entry, inactive ones included. Active is
            // selected, but only SmokingSolId is copied.
            var names = from ss in Common.sOffline.Cast<OutletwiseSmokingSolution>()
                        where ss.OTNo == OutletNo
                        select new { ss.SmokingSolId, ss.Active };

            foreach (var s in names)
            {
                listOutletWiseSmokingSol.Add(new ListSelectedSmokingSol { SmokingSolId = s.SmokingSolId});
            }
            return listOutletWiseSmokingSol;
        }
        //Outlet
        public ObservableCollection<ListSelectedCommunicationOpp> getDataByOutletWiseComm(string OutletNo)
        {
            listOutletWiseComm.Clear();
            // All communication-opportunity rows for the outlet are listed, each with its Active
            // flag.
            var names = from oc in Common.sOffline.Cast<OutletwiseCommunicationOpp>()
                        where oc.OTNo == OutletNo
                        select new { oc.OPPId, oc.OTNo, oc.Active };

            foreach (var s in names)
            {

                listOutletWiseComm.Add(new ListSelectedCommunicationOpp { CommunicationOppId = s.OPPId, Active = s.Active });
            }

            return listOutletWiseComm;



        }
        //Outlet
        public ObservableCollection<ListOutletWiseLanguage> getDataByOutletWiseLang(string OutletNo)
        {
            listOutletWiseLang.Clear();
            // One entry per OutletwiseLanguage row for the outlet, holding only LanguageId.
            // Duplicate rows give duplicate entries.
            var names = from ol in Common.sOffline.Cast<OutletwiseLanguage>()
                        where ol.OTNo == OutletNo
                        select new { ol.LanguageId };

            foreach (var s in names)
            {

                listOutletWiseLang.Add(new ListOutletWiseLanguage { LanguageId = s.LanguageId });
            }

            return listOutletWiseLang;
        }

        /// <summary>
        /// Builds one row per active ItemMaster, ordered by Sequence and then Name. Distinct
        /// compares the anonymous objects field by field, so only entries identical in every
        /// selected field collapse.
        /// </summary>
        public ObservableCollection<ListItemsInItemMaster> getVAItems()
        {
            var items = Common.sOffline.Cast<ItemMaster>().Where(a => a.Active == true).OrderBy(a => a.Sequence).ThenBy(b=>b.Name).Select(y=> new {y.Id,y.ERPItemCode, y.Active, y.Sequence, y.StdVolume, y.Picture,y.BudgetGroupId,y.Unit,y.Name}).Distinct().ToList();

            string cusid = Common.intCustomerId;

            listVAitems.Clear();

            foreach (var i in items)
            {
                var gd = new ListItemsInItemMaster();
                gd.ItemId = i.Id;
                gd.Name = i.Name;
                gd.Active = i.Active;
                gd.ERPItemCode = i.ERPItemCode;
                // Looks up the volume row for this outlet and item with its own store query, one
                // query per item. If several rows match, the first is used.
                var outlet = Common.sOffline.Cast<OutletByVol>().Where(a => a.OTNo == cusid && a.ItemMasterId == i.Id).FirstOrDefault();

                if(outlet!=null)
                {
                    gd.RetailVol = Convert.ToInt64(outlet.RetailVol);
                    gd.WholesaleVol= Convert.ToInt64(outlet.WholesaleVol);
                }
               
                else
                {
                    // Items with no stored volume for the outlet show 0 retail and 0 wholesale
                    // instead of being left out.
                    gd.RetailVol = 0;
                    gd.WholesaleVol = 0;
                }

                listVAitems.Add(gd);

            }

            return listVAitems;

        }

        public ObservableCollection<ListCompetitorVA> getCompetitorVAItems()
        {
            // Active competitors sorted by name, reduced to Id and name. Distinct collapses only
            // pairs that share both values.
            var items = Common.sOffline.Cast<Competitors>().Where(a => a.Active == true).OrderBy(a => a.Competitor).Select(y => new { y.Id, y.Competitor }).Distinct().ToList();

            string cusid = Common.intCustomerId;

            listCompetitorVAitems.Clear();

            foreach (var i in items)
            {
                var gd = new ListCompetitorVA();
                gd.CompItemId = i.Id;
                gd.Name = i.Competitor;
              
                // Matches on CompetitorId for the current outlet. A missing row falls through to
                // zero volumes below, as in getVAItems.
                var outlet = Common.sOffline.Cast<CompetitorVol>().Where(a => a.OTNo == cusid && a.CompetitorId == i.Id).FirstOrDefault();

                if (outlet != null)
                {
                    gd.RetailVol = Convert.ToInt64(outlet.RetailVol);
                    gd.WholesaleVol = Convert.ToInt64(outlet.WholesaleVol);
                }

                else
                {
                    gd.RetailVol = 0;
                    gd.WholesaleVol = 0;
                }

               listCompetitorVAitems.Add(gd);

            }

            return listCompetitorVAitems;

        }
    }
}
