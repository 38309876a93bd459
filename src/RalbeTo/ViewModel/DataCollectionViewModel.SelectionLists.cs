/*
 * Fills the pick-lists a data-collection form binds to and sets which entries start ticked.
 * Shopper channel, loyalty and seating lists are fixed, and the outlet-type list comes from stored
 * brand records with a "Select One" entry at Id 0. Most multi-select lists come from records in
 * Common.sOffline, and product handles come from a fixed set; an entry is ticked when a record for
 * the customer in Common.intCustomerId, loaded by the matching getDataBy method, carries its Id.
 * Every ClrBind variant repeats its plain twin into its own collection and also ticks entries
 * whose name appears in the passed text. Each method clears a field collection and refills that
 * same instance, and since Common.sOffline is cast to a different record type per method, it must
 * hold that type when the method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORVANEX;
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace RalbeTo.ViewModel
{
    partial class DataCollectionViewModel
    {

#region <<<<<-------- Default Binding ------->>>>>

        #region List Of Outlet Type
        public ObservableCollection<ListOutletType> getOutletType()
        {
            // Clearing first means a second call yields the placeholder plus the brands again, not
            // a doubled list.
            listOutletType.Clear();

            // Cast is deferred, so elements are checked only when the foreach below runs; an
            // element that is not a CompetitorBrands throws InvalidCastException there, after the
            // placeholder has already been added.
            IEnumerable<CompetitorBrands> competitorBrandres = Common.sOffline.Cast<CompetitorBrands>().Select(s => s);
            // Added before the brands so it is always the first entry; with no brand records the
            // list holds only this entry.
            listOutletType.Add(new ListOutletType() { Id = 0, OutletType = "Select One" }); // Outlet Type
            foreach (var cb in competitorBrandres)
            {
                // cb.Id is converted explicitly to int to fit the entry's Id.
                listOutletType.Add(new ListOutletType() { OutletType = cb.Brand, Id = (int)cb.Id });
            }

            // Returns the field itself, so a caller keeping this reference sees the next call's
            // Clear and refill.
            return listOutletType;
        }
        #endregion

        #region List Of Shopper Channel
        public ObservableCollection<ListShopperChannel> getShopperChannel()
        {
            listShopperChannel.Clear();

            // Ids follow list position, with Id 0 again reserved for the unselected placeholder.
            listShopperChannel.Add(new ListShopperChannel() { Id = 0, ShopperChannel = "Select One" });
            listShopperChannel.Add(new ListShopperChannel() { Id = 1, ShopperChannel = "P & G" });
            listShopperChannel.Add(new ListShopperChannel() { Id = 2, ShopperChannel = "S & B" });
            listShopperChannel.Add(new ListShopperChannel() { Id = 3, ShopperChannel = "ENT" });
            return listShopperChannel;
        }
        #endregion

        #region List Of Loyalty
        public ObservableCollection<ListLoyalty> getLoyalty()
        {
            listLoyalty.Clear();
            // Keeping 0 for the placeholder lets a reader of Id tell no answer (0) from an
            // explicit No (2).
            listLoyalty.Add(new ListLoyalty() { Id = 0, Loyalty = "Select One" });
            listLoyalty.Add(new ListLoyalty() { Id = 1, Loyalty = "Yes" });
            listLoyalty.Add(new ListLoyalty() { Id = 2, Loyalty = "No" });

            return listLoyalty;
        }
        #endregion

        #region List Of Seating Arrange
        public ObservableCollection<ListSeatingArrange> getSeatingArrange()
        {
            listSeatingArrange.Clear();

            listSeatingArrange.Add(new ListSeatingArrange() { Id = 0, SeatingArrange = "Select One" });
            listSeatingArrange.Add(new ListSeatingArrange() { Id = 1, SeatingArrange = "Yes" });
            listSeatingArrange.Add(new ListSeatingArrange() { Id = 2, SeatingArrange = "No" });
            return listSeatingArrange;
        }
        #endregion

        #region List Of Authority Assest
        public ObservableCollection<ListAuthorityAssestment> getAuthorityAssestment()
        {
            // This start value is overwritten at the top of every pass, so it never reaches an
            // entry unchanged.
            bool ClBind = true;
            // i counts matches across all assets and is not reset per asset.
            int i = 0;
            listauthorityAsset.Clear();
            IEnumerable<AuthorityAsset> authorityAsset = Common.sOffline.Cast<AuthorityAsset>().Select(a => a);
            foreach (var listAA in authorityAsset)
            {
                // Reset per asset so a tick found for an earlier asset does not carry over to this
                // one.
                ClBind = false;
                // Called on every pass and read right after, so the ticks follow whichever
                // customer Common.intCustomerId holds at call time.
                getDataByAuthority(Common.intCustomerId);
                if (listOutletWiseAuthority.Count > 0)
                {
                    foreach (var erw in listOutletWiseAuthority)
                    {
                        // An asset is ticked when any stored record carries its Id, and several
                        // matching records still give one tick. Example: assets 1, 2, 3 with
                        // records whose AuthorityId is 2 and 2 give false, true, false, with i
                        // ending at 2.
                        if (listAA.Id == erw.AuthorityId)
                        {
                            ClBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    ClBind = false;
                }
                // One entry per stored asset in source order, ticked or not; Id is the same value
                // the records were matched against above.
                listauthorityAsset.Add(new ListAuthorityAssestment
                {
                    AuthorityAssest = listAA.Name,
                    Selected = ClBind,
                    Id = listAA.Id
                });
            }
            return listauthorityAsset;
        }
        public ObservableCollection<ListAuthorityAssestment> getAuthorityAssestmentClrBind(string AA)
        {
            bool ClBind = true;
            int i = 0;
            // Its own collection, so the plain and ClrBind lists can be bound at once without one
            // call clearing the other's entries.
            listauthorityAssetClrBind.Clear();
            IEnumerable<AuthorityAsset> authorityAsset = Common.sOffline.Cast<AuthorityAsset>().Select(a => a);
            foreach (var listAA in authorityAsset)
            {
                // Same record-based tick as getAuthorityAssestment, computed before the text test.
                ClBind = false;
                getDataByAuthority(Common.intCustomerId);
                if (listOutletWiseAuthority.Count > 0)
                {
                    foreach (var erw in listOutletWiseAuthority)
                    {
                        if (listAA.Id == erw.AuthorityId)
                        {
                            ClBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    ClBind = false;
                }
                // This is an ordinal, case-sensitive whole-name test: a name joined to a letter or
                // digit does not count, but one after a space does. If AA is "Shop Board", an
                // asset named "Board" is ticked too. A null AA throws. This can only add ticks and
                // never clears one found from stored records.
                if (ContainsWholeName(AA, listAA.Name))
                {
                    ClBind = true;
                }
                listauthorityAssetClrBind.Add(new ListAuthorityAssestment
                {
                    AuthorityAssest = listAA.Name,
                    Selected = ClBind,
                    Id = listAA.Id
                });
            }
            return listauthorityAssetClrBind;
        }
        #endregion

        #region List Of Product Handle
        public ObservableCollection<ListProductHandle> getProductHandle()
        {
            bool productBind = true;
            int i = 0;
            // listproducthandle1 is a scratch catalog rebuilt on each call and listproducthandle
            // holds the returned entries, so both are cleared to keep entries from piling up.
            listproducthandle.Clear();
            listproducthandle1.Clear();
            // The Ids are 1, 2 and 13, not a running sequence, so stored records need these exact
            // values to tick an entry; Selected here is only a start value the loop replaces.
            listproducthandle1.Add(new ListProductHandle { Id = 1, ProductHandle = "UAP", Selected = false });
            listproducthandle1.Add(new ListProductHandle { Id = 2, ProductHandle = "Illicit Whites", Selected = false });
            listproducthandle1.Add(new ListProductHandle { Id = 13, ProductHandle = "Beedi", Selected = false });
            foreach (var listPH in listproducthandle1)
            {
                productBind = false;
                getDataByProductHandle(Common.intCustomerId);
                if (listOutletWiseProductHandle.Count > 0)
                {
                    foreach (var erw in listOutletWiseProductHandle)
                    {
                        // The record's own Id is compared here. Example: records with Id 13 tick
                        // only Beedi, and a record with Id 3 ticks nothing.
                        if (listPH.Id == erw.Id)
                        {
                            productBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    productBind = false;
                }
                // New entries are built from the catalog, so the catalog's false Selected values
                // are never what is bound.
                listproducthandle.Add(new ListProductHandle
                {
                    ProductHandle = listPH.ProductHandle, Selected = productBind, Id = listPH.Id
                });
            }
            return listproducthandle;
        }
        public ObservableCollection<ListProductHandle> getProductHandleClrBind(string ProdHandl)
        {
            bool productBindClrBind = true;
            int i = 0;
            // Separate scratch and result collections from getProductHandle, so calling one does
            // not clear the other's list.
            listproducthandleClrBind.Clear();
            listproducthandleClrBind1.Clear();
            listproducthandleClrBind1.Add(new ListProductHandle { Id = 1, ProductHandle = "UAP", Selected = false });
            listproducthandleClrBind1.Add(new ListProductHandle { Id = 2, ProductHandle = "Illicit Whites", Selected = false });
            listproducthandleClrBind1.Add(new ListProductHandle { Id = 13, ProductHandle = "Beedi", Selected = false });
            foreach (var listPH in listproducthandleClrBind1)
            {
                productBindClrBind = false;
                getDataByProductHandle(Common.intCustomerId);
                if (listOutletWiseProductHandle.Count > 0)
                {
                    foreach (var erw in listOutletWiseProductHandle)
                    {
                        if (listPH.Id == erw.Id)
                        {
                            productBindClrBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    productBindClrBind = false;
                }
                // This is a whole-name test. "UAP" is ticked if ProdHandl contains "UAP" other than
                // inside a longer word. A null ProdHandl throws.
                if (ContainsWholeName(ProdHandl, listPH.ProductHandle))
                {
                    productBindClrBind = true;
                }
                listproducthandleClrBind.Add(new ListProductHandle
                {
                    ProductHandle = listPH.ProductHandle,
                    Selected = productBindClrBind,
                    Id = listPH.Id
                });
            }
            return listproducthandleClrBind;
        }
        #endregion

        #region List Of Language
        public ObservableCollection<ListLanguage> getLanguage()
        {
            bool langBind = true;
            int i = 0;
            listLanguage.Clear();
            IEnumerable<Languages> language = Common.sOffline.Cast<Languages>().Select(l => l);
            foreach (var listLang in language)
            {
                langBind = false;
                // Runs once per language before listOutletWiseLang is read, so the ticks follow
                // the customer in Common.intCustomerId.
                getDataByOutletWiseLang(Common.intCustomerId);
                if(listOutletWiseLang.Count > 0)
                {
                    foreach (var erw in listOutletWiseLang)
                    {
                        // A language is ticked when any stored record's LanguageId equals its Id;
                        // records with LanguageId 3 and 5 tick exactly the languages with Ids 3
                        // and 5.
                        if(listLang.Id == erw.LanguageId)
                        {
                            langBind = true;
                            i++;
                        }
                    }
                }
                if(i==0)
                {
                    langBind = false;
                }
                listLanguage.Add(new ListLanguage
                {
                    Language = listLang.Name, 
                    Selected = langBind, Id = listLang.Id
                });
            }
            return listLanguage;
        }
        public ObservableCollection<ListLanguage> getLanguageClrBind(string Lang)
        {
            bool langBindClrBind = true;
            int i = 0;
            // Cleared separately from listLanguage, so the two lists keep their own ticks.
            listLanguageClrBind.Clear();
            IEnumerable<Languages> language = Common.sOffline.Cast<Languages>().Select(l => l);
            foreach (var listLang in language)
            {
                langBindClrBind = false;
                getDataByOutletWiseLang(Common.intCustomerId);
                if (listOutletWiseLang.Count > 0)
                {
                    foreach (var erw in listOutletWiseLang)
                    {
                        if (listLang.Id == erw.LanguageId)
                        {
                            langBindClrBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    langBindClrBind = false;
                }
                // Matching is by whole name and case-sensitive. The text "English, Hindi" ticks
                // both names, but no language whose name is only part of another word in the
                // text.
                if (ContainsWholeName(Lang, listLang.Name))
                {
                    langBindClrBind = true;
                }
                listLanguageClrBind.Add(new ListLanguage
                {
                    Language = listLang.Name,
                    Selected = langBindClrBind,
                    Id = listLang.Id
                });
            }
            return listLanguageClrBind;
        }
        #endregion

        #region List Of Comm
        public ObservableCollection<ListComm> getComm()
        {
            bool commBind = true;
            int i = 0;
            listComm.Clear();

            IEnumerable<MCComOptu> mcComm = Common.sOffline.Cast<MCComOptu>().Select(mc => mc);
            foreach (var listCom in mcComm)
            {
                // Options with Id 0 are skipped entirely: they get no entry, so this list can be
                // shorter than the stored options.
                if (listCom.Id != 0)
                {
                    commBind = false;
                    getDataByOutletWiseComm(Common.intCustomerId);
                    if (listOutletWiseComm.Count > 0)
                    {
                        foreach (var erw in listOutletWiseComm)
                        {
                            // Matched on CommunicationOppId; one record naming this option is
                            // enough to tick it.
                            if (listCom.Id == erw.CommunicationOppId)
                            {
                                commBind = true;
                                i++;
                            }
                        }
                    }
                    if (i == 0)
                    {
                        commBind = false;
                    }
                    listComm.Add(new ListComm { Communic = listCom.Name, Selected = commBind, Id = listCom.Id });
                }
            }
            return listComm;
        }
        public ObservableCollection<ListComm> getCommClrBind(string Com)
        {
            bool commBindClr = true;
            int i = 0;
            // The loop below applies the same Id 0 exclusion, so this list offers the same options
            // as getComm.
            listCommClrBind.Clear();
            IEnumerable<MCComOptu> mcComm = Common.sOffline.Cast<MCComOptu>().Select(mc => mc);
            foreach (var listCom in mcComm)
            {
                if (listCom.Id != 0)
                {
                    commBindClr = false;
                    getDataByOutletWiseComm(Common.intCustomerId);
                    if (listOutletWiseComm.Count > 0)
                    {
                        foreach (var erw in listOutletWiseComm)
                        {
                            if (listCom.Id == erw.CommunicationOppId)
                            {
                                commBindClr = true;
                                i++;
                            }
                        }
                    }
                    if (i == 0)
                    {
                        commBindClr = false;
                    }
                    // As in the other ClrBind methods this only sets the tick; an option with no
                    // stored record and no match in Com stays false.
                    if (ContainsWholeName(Com, listCom.Name))
                    {
                        commBindClr = true;
                    }
                    listCommClrBind.Add(new ListComm { Communic = listCom.Name, Selected = commBindClr, Id = listCom.Id });
                }
            }
            return listCommClrBind;
        }
        #endregion

        #region List of Other Product Sold
        public ObservableCollection<ListOtherProductSold> getOtherProductsold()
        {
            bool otherProdBind = true;
            int i = 0;
            listOtherProducts.Clear();
            // Only competitors with Active true are listed, so a stored record naming an inactive
            // competitor has no row to tick.
            IEnumerable<Competitors> competitor = Common.sOffline.Cast<Competitors>().Where(mc => mc.Active == true);
            foreach (var listCompetitor in competitor)
            {
                otherProdBind = false;
                getDataByOtherProducts(Common.intCustomerId);
                if (listOutletWiseOtherProducts.Count > 0)
                {
                    foreach (var erw in listOutletWiseOtherProducts)
                    {
                        // erw.OtherProduct holds a competitor Id here and is compared with
                        // listCompetitor.Id.
                        if (listCompetitor.Id == erw.OtherProduct)
                        {
                            otherProdBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    otherProdBind = false;
                }
                listOtherProducts.Add(new ListOtherProductSold
                {
                    OtherProduct = listCompetitor.Competitor,
                    Selected = otherProdBind,
                    Id = listCompetitor.Id
                });
            }
            return listOtherProducts;
        }
        /// <summary>
        /// This also ticks competitors whose name occurs in OPlist, using a case-sensitive
        /// whole-name test. A null OPlist throws.
        /// </summary>
        public ObservableCollection<ListOtherProductSold> getOtherProductsoldClrBind(string OPlist)
        {
            bool otherProdBindClr = true;
            int i = 0;
            listOtherProductsClrBind.Clear();
            // Same Active filter and source as getOtherProductsold, so both lists offer the same
            // competitors in the same order.
            IEnumerable<Competitors> competitor = Common.sOffline.Cast<Competitors>().Where(mc => mc.Active == true);
            foreach (var listCompetitor in competitor)
            {
                otherProdBindClr = false;
                getDataByOtherProducts(Common.intCustomerId);
                if (listOutletWiseOtherProducts.Count > 0)
                {
                    foreach (var erw in listOutletWiseOtherProducts)
                    {
                        if (listCompetitor.Id == erw.OtherProduct)
                        {
                            otherProdBindClr = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    otherProdBindClr = false;
                }
                if (ContainsWholeName(OPlist, listCompetitor.Competitor))
                {
                    otherProdBindClr = true;
                }
                // Selected is true when either the stored records or OPlist name the competitor.
                listOtherProductsClrBind.Add(new ListOtherProductSold { OtherProduct = listCompetitor.Competitor, Selected = otherProdBindClr, Id = listCompetitor.Id });
            }
            return listOtherProductsClrBind;
        }
        #endregion

        #region List of Can Vass By
        public ObservableCollection<ListOtherProductSold> getCanvassBy()
        {
            bool caVassBind = true;
            int i = 0;
            ListCanvassBy.Clear();
            // Draws on the same active competitors as the other-products list and reuses
            // ListOtherProductSold entries, so each name lands in OtherProduct.
            IEnumerable<Competitors> competitor = Common.sOffline.Cast<Competitors>().Where(mc => mc.Active == true);
            foreach (var listCompetitor in competitor)
            {
                caVassBind = false;
                getDataByCanvassing(Common.intCustomerId);
                if (listOutletWiseCanvass.Count > 0)
                {
                    foreach (var erw in listOutletWiseCanvass)
                    {
                        // Matched on CanvassId rather than OtherProduct, so a competitor can be
                        // ticked here and not in the other-products list.
                        if (listCompetitor.Id == erw.CanvassId)
                        {
                            caVassBind = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    caVassBind = false;
                }
                ListCanvassBy.Add(new ListOtherProductSold
                {
                    OtherProduct = listCompetitor.Competitor,
                    Selected = caVassBind,
                    Id = listCompetitor.Id
                });
            }
            return ListCanvassBy;
        }
        public ObservableCollection<ListOtherProductSold> getCanvassByClrBind(string OPlist)
        {
            bool canvassBindClr = true;
            int i = 0;
            ListCanvassByClrBind.Clear();
            IEnumerable<Competitors> competitor = Common.sOffline.Cast<Competitors>().Where(mc => mc.Active == true);
            foreach (var listCompetitor in competitor)
            {
                canvassBindClr = false;
                // Records are reloaded on each pass, as in getCanvassBy.
                getDataByCanvassing(Common.intCustomerId);
                if (listOutletWiseCanvass.Count > 0)
                {
                    foreach (var erw in listOutletWiseCanvass)
                    {
                        if (listCompetitor.Id == erw.CanvassId)
                        {
                            canvassBindClr = true;
                            i++;
                        }
                    }
                }
                if (i == 0)
                {
                    canvassBindClr = false;
                }
                // A whole-name match, so a competitor name contained inside a longer word in OPlist
                // is not ticked.
                if (ContainsWholeName(OPlist, listCompetitor.Competitor))
                {
                    canvassBindClr = true;
                }
                // The tick comes from a stored CanvassId match or from OPlist, and the text test
                // never clears it.
                ListCanvassByClrBind.Add(new ListOtherProductSold
                {
                    OtherProduct = listCompetitor.Competitor,
                    Selected = canvassBindClr,
                    Id = listCompetitor.Id
                });
            }
            // Returns the ClrBind field, leaving ListCanvassBy as the last getCanvassBy call left
            // it.
            return ListCanvassByClrBind;
        }
        #endregion

#endregion
    }
}
