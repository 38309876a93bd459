/*
 * Fills the pickers and multi-select summary buttons of a data-collection carousel from view-model
 * lists, and keeps the cascading pickers (distributor to market to route, province to district) in
 * step. bindctrl drives the start-up binding: for each list it clears the backing collection on
 * objDcvm, assigns the getter's result as ItemsSource, and then either selects index 0 or calls
 * one of the selectedN helpers. Each selectedN helper rebuilds its temp list of Ids from the
 * entries flagged Selected and writes a comma-joined caption onto a button. selected2 and
 * selected3 also set the volume text boxes from tempProductHandle, which only selected4 fills, so
 * selected4 has to run before them. bindctrl keeps that order.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using RalbeTo.ViewModel;
using Xuni.Forms.Input;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Connectivity;

namespace RalbeTo.Xaml
{
	public partial class tbDataCollectionView : CarouselPage
	{
        /// <summary>
        /// Builds a fresh view model and fills its listVAitems through getVAItems. cmbItems only
        /// receives the list when it has at least one entry. When the list is empty, an alert is
        /// shown and cmbItems keeps whatever ItemsSource it already had. Any exception is reported
        /// by showing its message in an alert. DisplayAlert is not awaited, so the method returns
        /// before the alert is dismissed.
        /// </summary>
        private void BindItems()
        {
            try
            {
                vm2 = new RalbeTo.ViewModel.DataCollectionViewModel();
                vm2.listVAitems.Clear();
                vm2.getVAItems();
                if (vm2.listVAitems.Count > 0) {
                    cmbItems.ItemsSource = vm2.listVAitems;
                }
                else
                {
                    DisplayAlert("", "No Item Available", "Ok");
                }
            }
            catch(Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
            
        }
        /// <summary>
        /// Same flow as BindItems, but for competitor items, using vmComp and cmbCItems and showing
        /// its own empty-list message.
        /// </summary>
        private void BindCompetitorItems()
        {
            try
            {
                vmComp = new RalbeTo.ViewModel.DataCollectionViewModel();
                vmComp.listCompetitorVAitems.Clear();
                vmComp.getCompetitorVAItems();
                if (vmComp.listCompetitorVAitems.Count > 0)
                {
                    cmbCItems.ItemsSource = vmComp.listCompetitorVAitems;
                }
                else
                {
                    DisplayAlert("", "No Competitor Items Available", "Ok");
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }

        }
        /// <summary>
        /// Clearing each backing list right before its getter runs means the getter starts from an
        /// empty collection, so a repeated call does not stack entries on top of earlier ones.
        /// Single-choice pickers start at index 0. Multi-select lists are summarised by a selectedN
        /// helper instead.
        /// </summary>
        private void bindctrl()
        {
            vm = new RalbeTo.ViewModel.DataCollectionViewModel();
            objDcvm.listLanguage.Clear();
            // Language allows several choices, so selected5 builds its caption from the Selected
            // flags rather than from a picker index.
            lstLanguage1.ItemsSource = objDcvm.getLanguage();
            selected5();
            objDcvm.listGeoLocation.Clear();
            lstGeo.ItemsSource = objDcvm.getGeoLocation();
                lstGeo.SelectedIndex = 0;

            objDcvm.listStatus.Clear();
            lstStatus.ItemsSource = objDcvm.getStatus();
            lstStatus.SelectedIndex = 0;
            objDcvm.listproducthandle.Clear();
            lstProductHandle1.ItemsSource = objDcvm.getProductHandle();
            // selected4 fills tempProductHandle. selected2 and selected3 below read that list to
            // decide whether the volume fields are enabled, so this call has to come first.
            selected4();
            objDcvm.listPeriphery.Clear();
            lstPeriphery.ItemsSource = objDcvm.getPeriphery();
            lstPeriphery.SelectedIndex = 0;
            objDcvm.listCanvassing.Clear();
            lstCanvassing.ItemsSource = objDcvm.getCanvassing();
            lstCanvassing.SelectedIndex = 0;
            objDcvm.listAsuShare.Clear();
            lstShare.ItemsSource = objDcvm.getAsuShare();
            lstShare.SelectedIndex = 0;
            objDcvm.listauthorityAsset.Clear();
            lstAuthority1.ItemsSource = objDcvm.getAuthorityAssestment();
            selected1();
            objDcvm.listDistributor.Clear();
            listDistributors.ItemsSource = objDcvm.getDistributor();
            listDistributors.SelectedIndex = 0;
            
            objDcvm.listProvince.Clear();
            lstProvince.ItemsSource = objDcvm.getProvince();
            lstProvince.SelectedIndex = 0;
            objDcvm.listOtherProducts.Clear();
            lstOtherProductSold1.ItemsSource = objDcvm.getOtherProductsold();
            selected2();
            objDcvm.ListCanvassBy.Clear();
            lstCanvassBy1.ItemsSource = objDcvm.getCanvassBy();
            selected3();
            objDcvm.listTitle.Clear();
            lstTitle.ItemsSource = objDcvm.getTitle();
            lstTitle.SelectedIndex = 0;
            objDcvm.listEthnicity.Clear();
            lstEthnicity.ItemsSource = objDcvm.getEthnicity();
            lstEthnicity.SelectedIndex = 0;
            objDcvm.listSmokingSol.Clear();
            lstSmoking.ItemsSource = objDcvm.getSmokingSol();
            selected6();
            objDcvm.listCounter.Clear();
            lstCounter.ItemsSource = objDcvm.getCounter();
            lstCounter.SelectedIndex = 0;
            objDcvm.listDisplay.Clear();
            lstDisplay.ItemsSource = objDcvm.getDisplay();
            lstDisplay.SelectedIndex = 0;
            objDcvm.listComm.Clear();
            lstCommuOpp1.ItemsSource = objDcvm.getComm();
            selected7();
            objDcvm.listOutletType.Clear();
            lstOutletType.ItemsSource = objDcvm.getOutletType();
            lstOutletType.SelectedIndex = 0;
            objDcvm.listShopperChannel.Clear();
            lstShopper.ItemsSource = objDcvm.getShopperChannel();
            lstShopper.SelectedIndex = 0;
            objDcvm.listLoyalty.Clear();
            lstLoyalty.ItemsSource = objDcvm.getLoyalty();
            lstLoyalty.SelectedIndex = 0;
            objDcvm.listSeatingArrange.Clear();
            lstSeatingArrange.ItemsSource = objDcvm.getSeatingArrange();
            lstSeatingArrange.SelectedIndex = 0;
            vm.listVAitems.Clear();
        }

        /// <summary>
        /// Loads the markets for the chosen distributor and resets the route picker. With more than
        /// one distributor, index 0 counts as no choice: the market list is emptied and not
        /// reloaded. With exactly one distributor, its markets are loaded whatever the index. With
        /// none, nothing changes. Any exception is caught and ignored, so the pickers stay in
        /// whatever state they had reached.
        /// </summary>
        private void listDistributors_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (objDcvm.listDistributor.Count > 1)
                {
                    if (listDistributors.SelectedIndex != 0)
                    {
                        lstMarket.IsVisible = true;
                        objDcvm.listMarket.Clear();
                        // Nulling both ItemsSources before the reload stops routes that belong to
                        // the previous market from remaining on screen.
                        lstMarket.ItemsSource = null;
                        lstRoute.ItemsSource = null;
                        // Picker.Items holds the display strings, so the lookup uses the
                        // distributor's text. For example, with items "Select", "A", "B" and index
                        // 2, the string "B" is passed.
                        lstMarket.ItemsSource = objDcvm.GetMarketByDistributor(listDistributors.Items[listDistributors.SelectedIndex]);
                        lstMarket.SelectedIndex = 0;
                    }
                    else
                    {
                        objDcvm.listMarket.Clear();
                        lstMarket.ItemsSource = null;
                        lstMarket.IsVisible = true;
                    }
                }
                else if (objDcvm.listDistributor.Count == 1)
                {
                    lstMarket.IsVisible = true;
                    objDcvm.listMarket.Clear();
                    lstMarket.ItemsSource = null;
                    lstRoute.ItemsSource = null;
                    lstMarket.ItemsSource = objDcvm.GetMarketByDistributor(listDistributors.Items[listDistributors.SelectedIndex]);
                    lstMarket.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }
        private void lstMarket_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 counts as no market chosen, so the route list is only emptied. Any other
                // index loads routes for that market's display text and selects the first route.
                if (lstMarket.SelectedIndex != 0)
                {
                    lstRoute.IsVisible = true;
                    objDcvm.listRoute.Clear();
                    lstRoute.ItemsSource = null;
                    lstRoute.ItemsSource = objDcvm.GetRouteByMarket(lstMarket.Items[lstMarket.SelectedIndex]);
                    lstRoute.SelectedIndex = 0;
                }
                else
                {
                    objDcvm.listRoute.Clear();
                    lstRoute.ItemsSource = null;
                    lstRoute.IsVisible = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Unlike the distributor and market handlers, this passes the province's index rather than
        /// its text. For example, choosing the entry at index 3 calls getDistrict(3). ToList copies
        /// the result into a new list before it is bound.
        /// </summary>
        private void lstProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstProvince.SelectedIndex != 0)
                {
                    lstDistrict.IsVisible = true;
                    objDcvm.listDistrict.Clear();
                    lstDistrict.ItemsSource = null;
                    lstDistrict.ItemsSource = objDcvm.getDistrict(lstProvince.SelectedIndex).ToList();
                    lstDistrict.SelectedIndex = 0;
                }
                else
                {
                    objDcvm.listDistrict.Clear();
                    lstDistrict.ItemsSource = null;
                    lstDistrict.IsVisible = true;
                }
            }
            catch
            {
            }
        }

       
        /// <summary>
        /// Narrows the carousel to the authority-assessment page. The seven other pages are
        /// removed, then that page is added and made current, so swiping cannot reach the removed
        /// pages until they are added back.
        /// </summary>
        private void btnAA_Clicked(object sender, EventArgs e)
        {
            System.GC.Collect();
            Children.Remove(pvtProfileDetail);
            Children.Remove(pvtCustomerContact);
            Children.Remove(pvtMerchandsing);
            Children.Remove(pvtOutletClassification);
            Children.Remove(pvtVolumnAssessment);
            Children.Remove(pvCompVA);
            Children.Remove(cntStocksummary);

            Children.Add(pvtAuthorityAssessment);
            CurrentPage = pvtAuthorityAssessment;
        }

        /// <summary>
        /// Rebuilds tempAuthorityAssest from scratch, so it always mirrors the current Selected
        /// flags. It then shows their names on btnAA. For example, selected names "X" and "Y" give
        /// "X, Y", and no selection gives "Select".
        /// </summary>
        private void selected1()
        {
            selectedlist = objDcvm.listauthorityAsset.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempAuthorityAssest.Clear();
            for (int i = 0; i < selectedlist.Count; i++)
            {
                var Count = selectedlist.Count;
                var auth = selectedlist[i];

                tempAuthorityAssest.Add(new ListSelectedAuthorityAssest
                {
                    AuthorityAssestId = auth.Id
                });
                whatidoing1 += auth.AuthorityAssest;
                // The separator is added after every name except the last. For three names, i = 0
                // and i = 1 get ", " and i = 2 does not.
                if (i != selectedlist.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            btnAA.Text = whatidoing1;
        }

        /// <summary>
        /// Besides captioning OtherProdSold, this runs once the caption is not "Select". It
        /// disables chkbxOtherProductSold, unchecks chkbxProductHandler, and sets the volume fields
        /// from the product handles already held in tempProductHandle.
        /// </summary>
        private void selected2()
        {
            selectedlist1 = objDcvm.listOtherProducts.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempOtherProductSold.Clear();
            for (int i = 0; i < selectedlist1.Count; i++)
            {
                var Count = selectedlist1.Count;
                var auth = selectedlist1[i];

                tempOtherProductSold.Add(new ListSelectedOtherProductSold
                {
                    OtherProductId = auth.Id
                });
                whatidoing1 += auth.OtherProduct;
                if (i != selectedlist1.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            if (whatidoing1 != "Select")
            {
                chkbxOtherProductSold.IsEnabled = false;
                if (tempProductHandle.Count != 0)
                {
                    chkbxProductHandler.IsChecked = false;
                    // Each entry whose Id is not 13 disables both volume fields. The first entry
                    // with Id 13 enables them and sets their opacity to 1.0, then the loop stops.
                    // The end result is that the fields are enabled only if some entry has Id 13.
                    // For example, Ids [5, 13] disable the fields at 5 and then enable them at 13.
                    // Disabling never changes opacity.
                    foreach (var item in tempProductHandle)
                    {
                        if (item.ProductHandleId== 13)
                        {
                            this.txtRetailVol.Opacity = 1.0;
                            this.txtRetailVol.IsEnabled = true;
                            this.txtWholeSaleVol.Opacity = 1.0;
                            this.txtWholeSaleVol.IsEnabled = true;
                            break;
                        }
                        else
                        {
                            this.txtRetailVol.IsEnabled = false;
                            this.txtWholeSaleVol.IsEnabled = false;
                        }
                    }
                }
                else
                {
                    // No product handle is selected, so the handler checkbox is cleared and shown,
                    // and both volume fields are disabled.
                    chkbxProductHandler.IsChecked = false;
                    chkbxProductHandler.IsVisible = true;
                    this.txtRetailVol.IsEnabled = false;
                    this.txtWholeSaleVol.IsEnabled = false;
                }
            }
            OtherProdSold.Text = whatidoing1;
        }
        /// <summary>
        /// Mirrors selected2 for ListCanvassBy: it fills tempCanvassBy, and its caption is built
        /// from each entry's OtherProduct field. In the branch with no product handles, it shows
        /// chkbxProductHandler but leaves its checked state unchanged, unlike selected2.
        /// </summary>
        private void selected3()
        {
            selectedlist2 = objDcvm.ListCanvassBy.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempCanvassBy.Clear();
            for (int i = 0; i < selectedlist2.Count; i++)
            {
                var Count = selectedlist2.Count;
                var auth = selectedlist2[i];

                tempCanvassBy.Add(new ListSelectedCanvassBy
                {
                    CanvassbyId = auth.Id
                });
                whatidoing1 += auth.OtherProduct;
                if (i != selectedlist2.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            if (whatidoing1 != "Select")
            {
                chkbxCanvassBy.IsEnabled = false;
                if (tempProductHandle.Count != 0)
                {
                    chkbxProductHandler.IsChecked = false;
                    foreach (var item in tempProductHandle)
                    {
                        if (item.ProductHandleId == 13)
                        {
                            this.txtRetailVol.Opacity = 1.0;
                            this.txtRetailVol.IsEnabled = true;
                            this.txtWholeSaleVol.Opacity = 1.0;
                            this.txtWholeSaleVol.IsEnabled = true;
                            break;
                        }
                        else
                        {
                            this.txtRetailVol.IsEnabled = false;
                            this.txtWholeSaleVol.IsEnabled = false;
                        }
                    }
                }
                else
                {
                    chkbxProductHandler.IsVisible = true;
                    this.txtRetailVol.IsEnabled = false;
                    this.txtWholeSaleVol.IsEnabled = false;
                }
            }
            Canvassby.Text = whatidoing1;
        }
        /// <summary>
        /// Fills tempProductHandle, which selected2 and selected3 depend on, and captions
        /// OtherThanBat. Whether any handle is selected is decided from the caption text. So if a
        /// single selected entry has empty text, the caption falls back to "Select" and the
        /// checkbox and volume fields are left untouched.
        /// </summary>
        private void selected4()
        {
            selectedlist3 = objDcvm.listproducthandle.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempProductHandle.Clear();
            for (int i = 0; i < selectedlist3.Count; i++)
            {
                var Count = selectedlist3.Count;
                var auth = selectedlist3[i];

                tempProductHandle.Add(new ListSelectedProductHandle
                {
                    ProductHandleId = auth.Id
                });
                whatidoing1 += auth.ProductHandle;
                if (i != selectedlist3.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }

            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            if (whatidoing1 !="Select")
            {
                if (tempProductHandle.Count != 0)
                {
                    
                    // Once any product handle is chosen, the handler checkbox is unchecked and
                    // disabled, so it cannot be ticked alongside an explicit selection.
                    chkbxProductHandler.IsChecked = false;
                    chkbxProductHandler.IsEnabled = false;
                    foreach (var item in tempProductHandle)
                    {
                        // Same rule as in selected2: the volume fields end up enabled only when
                        // some selected handle has Id 13.
                        if (item.ProductHandleId== 13)
                        {
                            this.txtRetailVol.Opacity = 1.0;
                            this.txtRetailVol.IsEnabled = true;
                            this.txtWholeSaleVol.Opacity = 1.0;
                            this.txtWholeSaleVol.IsEnabled = true;
                            break;
                        }
                        else
                        {
                            this.txtRetailVol.IsEnabled = false;
                            this.txtWholeSaleVol.IsEnabled = false;
                        }
                    }
                }
                else
                {
                    chkbxProductHandler.IsVisible = true;
                    this.txtRetailVol.IsEnabled = false;
                    this.txtWholeSaleVol.IsEnabled = false;
                }
            }
            OtherThanBat.Text = whatidoing1;
        }

        /// <summary>
        /// Only rebuilds tempLanguage and sets the caption on LanguageBtn. No other control depends
        /// on this selection.
        /// </summary>
        private void selected5()
        {
            selectedlist4 = objDcvm.listLanguage.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempLanguage.Clear();
            for (int i = 0; i < selectedlist4.Count; i++)
            {
                var Count = selectedlist4.Count;
                var auth = selectedlist4[i];

                tempLanguage.Add(new ListSelectedLanguage
                {
                    LanguageId = auth.Id
                });
                whatidoing1 += auth.Language;
                if (i != selectedlist4.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            LanguageBtn.Text = whatidoing1;
        }

        /// <summary>
        /// chkbxSmokingSol is disabled only when the joined caption is neither "NA" nor "Select". A
        /// single selected entry whose text is exactly "NA" keeps it enabled, while "NA, X"
        /// disables it because the whole caption is compared. Nothing here re-enables the checkbox
        /// once it has been disabled.
        /// </summary>
        private void selected6()
        {
            selectedlist5 = objDcvm.listSmokingSol.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempSmokingSol.Clear();
            for (int i = 0; i < selectedlist5.Count; i++)
            {
                    var Count = selectedlist5.Count;
                    var auth = selectedlist5[i];

                    tempSmokingSol.Add(new ListSelectedSmokingSol
                    {
                        SmokingSolId = auth.Id
                    });
                    whatidoing1 += auth.SmokingSol;
                    if (i != selectedlist5.Count - 1)
                        whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            if(whatidoing1 != "NA" &&  whatidoing1 != "Select")
            {
                chkbxSmokingSol.IsEnabled = false;
            }
            SmokingBtn.Text = whatidoing1;
        }
        /// <summary>
        /// Same rule as selected6, applied to listComm, tempCommunicationOpp and chkbxCommopp. The
        /// caption is built from each entry's Communic text and shown on BtnCO.
        /// </summary>
        private void selected7()
        {
            selectedlist6 = objDcvm.listComm.Where(x => x.Selected).ToList();
            string whatidoing1 = string.Empty;
            tempCommunicationOpp.Clear();
            for (int i = 0; i < selectedlist6.Count; i++)
            {
                var Count = selectedlist6.Count;
                var auth = selectedlist6[i];

                tempCommunicationOpp.Add(new ListSelectedCommunicationOpp
                {
                    CommunicationOppId = auth.Id
                });
                whatidoing1 += auth.Communic;
                if (i != selectedlist6.Count - 1)
                    whatidoing1 = whatidoing1 + ", ";
            }
            if (whatidoing1 == string.Empty)
                whatidoing1 = "Select";
            if (whatidoing1 != "NA" && whatidoing1 != "Select")
            {
                chkbxCommopp.IsEnabled = false;
            }
            BtnCO.Text = whatidoing1;
        }
    }
}
