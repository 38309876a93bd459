/*
 * Builds the pick lists and summaries that a data-collection screen binds to, by reading records
 * from Common.sOffline and reshaping them into list-item objects. Most methods clear a collection
 * field of the view model, refill it and return that same instance. A caller holding the
 * collection therefore sees each refill, and a second call replaces the contents rather than
 * appending to them. Most dropdown lists start with a "Select One" entry at Id 0. Distributor,
 * market and route entries are numbered by position, while the other lists keep each record's own
 * Id. The smoking-solution lists mark entries as selected from the outlet's saved choices, and
 * getSmokingSolClrBind also marks them from a name string.
 */
using TORVANEX;
using Sqo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RalbeTo.ViewModel
{
    partial class DataCollectionViewModel
    {
        #region VA

        /// <summary>
        /// Produces one summary row per active item for the outlet in Common.intCustomerId, pairing
        /// item details with that outlet's retail and wholesale volumes; the rows go into the
        /// shared getitemssummary collection.
        /// </summary>
        public ObservableCollection<ListItemsSummery> getVAsummary()
        {
            
            // Only active items are kept, sorted by Sequence and then Name. Distinct runs on
            // anonymous objects, which compare by the value of every listed field, so only rows
            // identical in all nine fields collapse; it keeps the first of each, so the sort order
            // survives.
            var data = Common.sOffline.Cast<ItemMaster>().Where(im =>im.Active==true).OrderBy(im => im.Sequence).ThenBy(im => im.Name).Select(im => new{im.Id, im.ERPItemCode, im.Active,im.Sequence, im.StdVolume,im.Picture,im.BudgetGroupId,im.Unit,im.Name}).ToList().Distinct();

            var customer = Common.intCustomerId;
            getitemssummary.Clear();
            foreach(var i in data)
            {
               // Volumes are looked up per item for this outlet; if several OutletByVol rows
               // match, only the first one found is used.
               var a= Common.sOffline.Cast<OutletByVol>().Where(ov => ov.OTNo == customer && ov.ItemMasterId == i.Id);

                var data1 = a.FirstOrDefault();

                ListItemsSummery l = new ListItemsSummery();
                l.ItemId = i.Id;
                l.Name = i.Name;
                l.Active = i.Active;
                l.ERPItemCode = i.ERPItemCode;

                // An item with no volume row for the outlet still gets a summary row, with both
                // volumes set to 0.
                if (data1 != null)
                {
                    // Convert.ToInt64 turns a null volume into 0 and rounds a fractional one to
                    // the nearest whole number.
                    l.RetailVol = Convert.ToInt64(data1.RetailVol);
                    l.WholesaleVol = Convert.ToInt64(data1.WholesaleVol);
                }
                else
                {
                    l.RetailVol = 0;
                    l.WholesaleVol = 0;
                }
                getitemssummary.Add(l);

            }


            return getitemssummary;
        }

        /// <summary>
        /// Lists every volume row stored for the given outlet number, with a missing retail or
        /// wholesale volume reported as 0 instead of null.
        /// </summary>
        public ObservableCollection<ListItems> getdatabyOutlet1(string OutletNo)
        {
            listOV1.Clear();
            var data = Common.sOffline.Cast<OutletByVol>().Where(ov => ov.OTNo == OutletNo).Select(ov => new { ov.ItemMasterId, ov.RetailVol, ov.WholesaleVol });
            foreach (var ov in data)
            {
                listOV1.Add(new ListItems()
                {
                    ItemId = ov.ItemMasterId,
                        RetailVol=ov.RetailVol.HasValue?ov.RetailVol:0,
                    WholesaleVol = ov.WholesaleVol.HasValue ? ov.WholesaleVol : 0,
                }); ;
            }

            return listOV1;
        }

        /// <summary>
        /// Returns the other products already recorded for this outlet, under the current
        /// Common.ZENVAROAccId and on the same calendar day as Common.strTransactionDate, so an
        /// earlier selection can be restored.
        /// </summary>
        public ObservableCollection<ListSelectedOtherProductSold> getPreviousSelection(string OutletNo)
        {
            // Dates are compared by their Date part only, so a visit at any time on the
            // transaction day matches; a transaction date string that Convert.ToDateTime cannot
            // parse throws FormatException here.
            var data = Common.sOffline.Cast<OutletwiseOtherProducts>().Where(op => op.OTNo == OutletNo && op.ZENVAROAccId == Common.ZENVAROAccId && (Convert.ToDateTime(op.VisitDate).Date == Convert.ToDateTime(Common.strTransactionDate).Date)).Select(op => new { op.OtherProductsId, op.OTNo, op.Active, op.UserId });
            listPreviousSelection.Clear();
            foreach (var op in data)
            {
                listPreviousSelection.Add(new ListSelectedOtherProductSold()
                {
                    OtherProductId = op.OtherProductsId
                });
            }
            return listPreviousSelection;
        }

        /// <summary>
        /// Returns the name of the AuthorityAsset with this Id, or an empty string when none
        /// matches; with duplicate Ids the loop keeps the last name it sees.
        /// </summary>
        public string getAuthorityName(int id)
        {
            string name = "";
            var data = Common.sOffline.Cast<AuthorityAsset>().Where(a => a.Id == id);

            foreach (var values in data)
            {
                name = values.Name;
            }
            return name;
        }

        /// <summary>
        /// Same lookup as getAuthorityName, applied to Languages: an empty string when nothing
        /// matches, the last match when several do.
        /// </summary>
        public string getLanguageName(int id)
        {
            string name = "";
            var data = Common.sOffline.Cast<Languages>().Where(l => l.Id == id);

            foreach (var values in data)
            {
                name = values.Name;
            }
            return name;
        }

        /// <summary>
        /// Builds the distributor dropdown from the distinct Distributor values in MarketWiseRoute.
        /// Entry Ids are positions in this list, not stored keys, so GetMarketByDistributor is
        /// queried by the name, not the Id.
        /// </summary>
        public ObservableCollection<ListDistributor> getDistributor()
        {
            listDistributor.Clear();
            int Id = 1;
            var data = Common.sOffline.Cast<MarketWiseRoute>().Select(ol => new { ol.Distributor }).Distinct();
            // With exactly one distributor, the list holds only that entry at Id 1 and has no
            // placeholder, so there is nothing to choose. Otherwise the placeholder comes first:
            // distributors A and B give [0 Select One, 1 A, 2 B], and none gives only the
            // placeholder.
            if (data.Count() == 1)
            {
                foreach (var currentData in data)
                {
                    listDistributor.Add(new ListDistributor()
                    {
                        Distributor = currentData.Distributor,
                        Id = 1
                    }); ;
                }
            }
            else
            {
                listDistributor.Add(new ListDistributor()
                {
                    Id = 0,
                    Distributor = "Select One"
                });

                foreach (var currentData in data)
                {
                    listDistributor.Add(new ListDistributor()
                    {
                        Distributor = currentData.Distributor,
                        Id = Id
                    }); ;
                    Id = Id + 1;
                }
            }


            data = null;

            return listDistributor;
        }

        /// <summary>
        /// Lists the distinct markets served by one distributor, placeholder first, numbered 1, 2,
        /// 3 in the order the query yields them.
        /// </summary>
        public ObservableCollection<MarketByDistributor> GetMarketByDistributor(string Distributor)
        {
            int Id = 1;
            listMarket.Clear();
            var data = Common.sOffline.Cast<MarketWiseRoute>().Where(ol => ol.Distributor == Distributor).Select(ol => new { ol.Markt }).Distinct();
            listMarket.Add(new MarketByDistributor()
            {
                Id = 0,
                Markt = "Select One"
            });
            foreach (var currentData in data)
            {
                listMarket.Add(new MarketByDistributor()
                {
                    Markt = currentData.Markt,
                    Id = Id
                }); ;
                Id = Id + 1;
            }

            return listMarket;
        }

        /// <summary>
        /// Lists distinct routes for a market name. Only Markt is filtered here, so routes of
        /// same-named markets under different distributors appear together.
        /// </summary>
        public ObservableCollection<RouteByMarket> GetRouteByMarket(string Markt)
        {
            int Id = 1;
            listRoute.Clear();
            var data = Common.sOffline.Cast<MarketWiseRoute>().Where(ol => ol.Markt == Markt).Select(ol => new { ol.Route }).Distinct();
            listRoute.Add(new RouteByMarket()
            {
                Id = 0,
                Route = "Select One"
            });
            foreach (var currentData in data)
            {
                listRoute.Add(new RouteByMarket()
                {
                    Route = currentData.Route,
                    Id = Id
                }); ;
                Id = Id + 1;
            }

            return listRoute;
        }

        /// <summary>
        /// Province entries keep the stored Province Id, so a selected Id can be passed straight to
        /// getDistrict; the local Id counter does not affect the result.
        /// </summary>
        public ObservableCollection<ListProvince> getProvince()
        {
            int Id = 1;
            listProvince.Clear();
            var data = Common.sOffline.Cast<Province>().Select(ol => ol).Distinct();
            listProvince.Add(new ListProvince()
            {
                Id = 0,
                Province = "Select One"
            });
            foreach (var currentData in data)
            {
                listProvince.Add(new ListProvince()
                {
                    Province = currentData.Name,
                    Id = currentData.Id
                }); ;
                Id = Id + 1;
            }

            return listProvince;
        }

        /// <summary>
        /// Fills listDistrict with every district and no placeholder; getDistrict filters this
        /// list, so its contents change whenever getDistrict runs.
        /// </summary>
        public ObservableCollection<ListDistrict> ListAllDistrict()
        {
            int Id = 1;
            listDistrict.Clear();
            var data = Common.sOffline.Cast<District>().Select(ol => ol).Distinct();
            foreach (var currentData in data)
            {
                listDistrict.Add(new ListDistrict()
                {
                    District = currentData.Name,
                    Id = currentData.Id,
                    ProviceId = Convert.ToInt32(currentData.ProvinceId)
                }); ;
                Id = Id + 1;
            }

            return listDistrict;
        }

        /// <summary>
        /// Returns a new list, not the shared collection, holding the districts of one province
        /// plus the placeholder. Province 3 with districts 12 and 7 yields [0 Select One, 7, 12].
        /// </summary>
        public IList<ListDistrict> getDistrict(int ProvinceId)
        {
            ListAllDistrict();
            var databinding = listDistrict.Cast<ListDistrict>().Where(li => li.ProviceId == ProvinceId).ToList();
            databinding.Add(new ListDistrict() { Id = 0, District = "Select One", ProviceId = 0 });
            // Sorting by Id moves the placeholder added last to the front, ahead of positive
            // district Ids, and orders the districts by Id.
            return databinding.OrderBy(t => t.Id).ToList();
        }

        /// <summary>
        /// Geo locations are listed after the placeholder with their stored Id and Name, in the
        /// order the store yields them.
        /// </summary>
        public ObservableCollection<ListGeoLocation> getGeoLocation()
        {
            listGeoLocation.Clear();
            var data = Common.sOffline.Cast<GeoLocation>().Select(g => g);
            listGeoLocation.Add(new ListGeoLocation()
            {
                Id = 0,
                GeoLocation = "Select One"
            });
            foreach (var currentData in data)
            {
                listGeoLocation.Add(new ListGeoLocation()
                {
                    GeoLocation = currentData.Name,
                    Id = currentData.Id
                }); ;
               
            }

            return listGeoLocation;
        }

        /// <summary>
        /// Outlet statuses use the record's Status text as the label and its stored Id, after the
        /// Id 0 placeholder.
        /// </summary>
        public ObservableCollection<ListStatus> getStatus()
        {
            listStatus.Clear();
            var data = Common.sOffline.Cast<OutletStatus>().Select(o => o);
            listStatus.Add(new ListStatus()
            {
                Id = 0,
                Status = "Select One"
            });
            foreach (var currentData in data)
            {
                listStatus.Add(new ListStatus()
                {
                    Status = currentData.Status,
                    Id = currentData.Id
                }); ;

            }

            return listStatus;
        }

        /// <summary>
        /// Periphery options follow the same pattern: placeholder at Id 0, then each record's Name
        /// and Id.
        /// </summary>
        public ObservableCollection<ListPeriphery> getPeriphery()
        {
            listPeriphery.Clear();
            var data = Common.sOffline.Cast<Periphery>().Select(p => p);
            listPeriphery.Add(new ListPeriphery()
            {
                Id = 0,
                Periphery = "Select One"
            });
            foreach (var currentData in data)
            {
                listPeriphery.Add(new ListPeriphery()
                {
                    Periphery = currentData.Name,
                    Id = currentData.Id
                }); ;

            }

            return listPeriphery;
        }

        /// <summary>
        /// Fixed canvassing frequencies that do not read the store. Ids 1 to 5 are the values a
        /// caller gets back for a chosen option, and 0 means nothing was chosen.
        /// </summary>
        public ObservableCollection<ListCanvassing> getCanvassing()
        {
            listCanvassing.Clear();
            listCanvassing.Add(new ListCanvassing()
            {
                Id = 0,
                Canvassing = "Select One"
            });
            listCanvassing.Add(new ListCanvassing()
            {
                Id = 1,
                Canvassing = "Daily"
            });

            listCanvassing.Add(new ListCanvassing()
            {
                Id = 2,
                Canvassing = "Once a week"
            });
            listCanvassing.Add(new ListCanvassing()
            {
                Id = 3,
                Canvassing = "Twice a Week"
            });
            listCanvassing.Add(new ListCanvassing()
            {
                Id = 4,
                Canvassing = "Thrice a Week"
            });
            listCanvassing.Add(new ListCanvassing()
            {
                Id = 5,
                Canvassing = "N/A"
            });

            return listCanvassing;
        }

        /// <summary>
        /// Share options come from AsuShare records, labelled by Name with their own Id after the
        /// placeholder.
        /// </summary>
        public ObservableCollection<ListAsuShare> getAsuShare()
        {
            listAsuShare.Clear();
            var data = Common.sOffline.Cast<AsuShare>().Select(a => a);
            listAsuShare.Add(new ListAsuShare()
            {
                Id = 0,
                AsuShare = "Select One"
            });
            foreach (var currentData in data)
            {
                listAsuShare.Add(new ListAsuShare()
                {
                    AsuShare = currentData.Name,
                    Id = currentData.Id
                }); ;

            }

            return listAsuShare;
        }

        /// <summary>
        /// Titles are labelled by the record's Title field rather than a Name field, after the
        /// placeholder.
        /// </summary>
        public ObservableCollection<ListTitle> getTitle()
        {
            listTitle.Clear();
            var data = Common.sOffline.Cast<CcTitle>().Select(t => t);
            listTitle.Add(new ListTitle()
            {
                Id = 0,
                Title = "Select One"
            });
            foreach (var currentData in data)
            {
                listTitle.Add(new ListTitle()
                {
                    Title = currentData.Title,
                    Id = currentData.Id
                }); ;

            }

            return listTitle;
        }

        /// <summary>
        /// Ethnicities are listed from CcEthnicity by Name and Id, after the placeholder.
        /// </summary>
        public ObservableCollection<ListEthnicity> getEthnicity()
        {
            listEthnicity.Clear();
            var data = Common.sOffline.Cast<CcEthnicity>().Select(e => e);
            listEthnicity.Add(new ListEthnicity()
            {
                Id = 0,
                Ethnicity = "Select One"
            });
            foreach (var currentData in data)
            {
                listEthnicity.Add(new ListEthnicity()
                {
                    Ethnicity = currentData.Name,
                    Id = currentData.Id
                }); ;

            }

            return listEthnicity;
        }

        /// <summary>
        /// Lists every smoking solution except the one with Id 0, with no placeholder. Selected is
        /// true when the outlet's saved entries in listOutletWiseSmokingSol contain that solution's
        /// Id.
        /// </summary>
        public ObservableCollection<ListSmokingSol> getSmokingSol()
        {
            bool ShowFlag = true;
            int count = 0;
            listSmokingSol.Clear();
            var data = Common.sOffline.Cast<McSmokingSol>().Select(s => s);

            foreach (var currentData in data)
            {
                // The Id 0 record is left out of the list entirely, not added as a placeholder.
                if (currentData.Id != 0)
                {
                    ShowFlag = false;
                    // Runs once for each solution before listOutletWiseSmokingSol is read, using
                    // the outlet in Common.intCustomerId.
                    getDataBySmokingSol(Common.intCustomerId);
                    if (listOutletWiseSmokingSol.Count > 0)
                    {
                        foreach(var item in listOutletWiseSmokingSol)
                        {
                            
                            if (currentData.Id == item.SmokingSolId )
                            {
                                ShowFlag = true;
                                count = count + 1;

                            }
                    }
                        if (count == 0)
                        {
                            ShowFlag = false;
                        }
                    }
                    

                    // When the outlet has no saved entries, ShowFlag stays false from the reset
                    // above, so every solution starts unselected.
                    listSmokingSol.Add(new ListSmokingSol()
                    {
                        SmokingSol = currentData.Name,
                        Selected = ShowFlag,
                        Id = currentData.Id
                    });

                }
            }

            return listSmokingSol;
        }

        /// <summary>
        /// Works like getSmokingSol but fills the separate listSmokingSolClrBind, so a list already
        /// bound from getSmokingSol is left as it is. A solution is also marked selected when its
        /// name appears as a whole name in Smoke.
        /// </summary>
        public ObservableCollection<ListSmokingSol> getSmokingSolClrBind(string Smoke)
        {
            bool ShowFlag = true;
            int count = 0;
            listSmokingSolClrBind.Clear();
            var data = Common.sOffline.Cast<McSmokingSol>().Select(s => s);

            foreach (var currentData in data)
            {
                if (currentData.Id != 0)
                {
                    ShowFlag = false;
                    getDataBySmokingSol(Common.intCustomerId);
                    if (listOutletWiseSmokingSol.Count > 0)
                    {
                        foreach (var item in listOutletWiseSmokingSol)
                        {
                            if (currentData.Id == item.SmokingSolId)
                            {
                                ShowFlag = true;
                                count = count + 1;

                            }
                        }
                        if (count == 0)
                        {
                            ShowFlag = false;
                        }
                    }
                    // Smoke is matched on whole names, so a name only counts when it is not
                    // directly joined to a letter or digit, e.g. "Table Top Ash Tray" is not
                    // found inside "Table Top Ash Tray1". A null Smoke throws here.
                    if (ContainsWholeName(Smoke, currentData.Name))
                    {
                        ShowFlag = true;
                    }

                    listSmokingSolClrBind.Add(new ListSmokingSol()
                    {
                        SmokingSol = currentData.Name,
                        Selected = ShowFlag,
                        Id = currentData.Id
                    });

                }
            }

            return listSmokingSolClrBind;
        }

        /// <summary>
        /// Ordinal, case-sensitive search for name in text, where letters or digits must not touch
        /// the match on either side. An empty name counts as found anywhere.
        /// </summary>
        private static bool ContainsWholeName(string text, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return text.Contains(name);
            }
            int start = text.IndexOf(name, StringComparison.Ordinal);
            // Each occurrence is tested in turn. For text "Tray1, Tray" and name "Tray", the hit
            // at 0 fails because '1' follows it, and the hit at 7 ends at 11, the text length, so
            // the method returns true.
            while (start >= 0)
            {
                int end = start + name.Length;
                bool before = start == 0 || !char.IsLetterOrDigit(text[start - 1]);
                bool after = end == text.Length || !char.IsLetterOrDigit(text[end]);
                if (before && after)
                {
                    return true;
                }
                // The search restarts one character past the last hit, not past its end, so
                // occurrences that overlap are tested as well.
                start = text.IndexOf(name, start + 1, StringComparison.Ordinal);
            }
            return false;
        }

        /// <summary>
        /// Eight fixed smoking solutions that do not read the store, with Selected left at its
        /// default. Their names include "Table Top Ash Tray" and numbered variants, the case that
        /// whole-name matching keeps apart.
        /// </summary>
        public ObservableCollection<ListSmokingSol> getSmokingSolTest()
        {
            listSmokingSolTest.Clear();
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 1,
                SmokingSol = "Standing Ash Tray"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 2,
                SmokingSol= "Indoor Smoking Solution"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 3,
                SmokingSol = "Outdoor Smoking Solution"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 4,
                SmokingSol = "Table Top Ash Tray"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 5,
                SmokingSol = "Table Top Ash Tray1"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 6,
                SmokingSol = "Table Top Ash Tray2"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 7,
                SmokingSol = "Table Top Ash Tray3"
            });
            listSmokingSolTest.Add(new ListSmokingSol()
            {
                Id = 8,
                SmokingSol = "Table Top Ash Tray4"
            });
            return listSmokingSolTest;
        }

        /// <summary>
        /// Counters are listed from McCounter by Name and Id after the placeholder, into the shared
        /// listCounter.
        /// </summary>
        public ObservableCollection<ListCounter> getCounter()
        {
            listCounter.Clear();
            var data = Common.sOffline.Cast<McCounter>().Select(s => s);
            listCounter.Add(new ListCounter()
            {
                Id = 0,
                Counter = "Select One"
            });
            foreach (var currentData in data)
            {
                listCounter.Add(new ListCounter()
                {
                    Counter = currentData.Name,
                    Id = currentData.Id
                }); ;

            }

            return listCounter;
        }

        /// <summary>
        /// Displays are listed from McDisplay by Name and Id after the Id 0 placeholder, like
        /// getCounter.
        /// </summary>
        public ObservableCollection<ListDisplay> getDisplay()
        {
            listDisplay.Clear();
            var data = Common.sOffline.Cast<McDisplay>().Select(s => s);
            listDisplay.Add(new ListDisplay()
            {
                Id = 0,
                Display = "Select One"
            });
            foreach (var currentData in data)
            {
                listDisplay.Add(new ListDisplay()
                {
                    Display = currentData.Name,
                    Id = currentData.Id
                }); ;

            }

            return listDisplay;
        }
        #endregion VA
    }
}
