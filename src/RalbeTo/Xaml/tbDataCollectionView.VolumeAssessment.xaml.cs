/*
 * Handles the button events of a tabbed data-collection page for three tasks: picking smoking
 * solutions, picking communication opportunities, and totalling volume-assessment figures before
 * showing a stock summary. Navigation swaps pages in Children. A handler removes the main tabs and
 * adds one picker or summary page, and a later handler removes that page and adds the tabs back in
 * a fixed order. The two picker confirm handlers store the selected Ids in a temp list and join
 * the selected texts into a button caption. The volume handlers sum per-item retail and wholesale
 * volumes and derive the third-party figure as total selling minus the BAT value.
 */
using TORVANEX;
using System;
using System.Collections.Generic;
using System.Linq;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xumm = Xuni.Forms.Core;
using Xuni.Forms.Input;
using Plugin.Connectivity;


namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView
    {
        /// <summary>
        /// Builds tempSmokingSol and the SmokingBtn caption from the current selections, sets
        /// chkbxSmokingSol from the result, then restores the main tabs that SmokingBtn_Clicked
        /// removed.
        /// </summary>
        private void btnOKSmokingSol_Clicked(object sender, EventArgs e)
        {
            // listSmokingSolClrBind wins whenever it has any entries, even if none of them is
            // selected; only an empty ClrBind list falls back to listSmokingSol.
            if (objDcvm.listSmokingSolClrBind.Count != 0)
            {
                selectedlist5 = objDcvm.listSmokingSolClrBind.Where(x => x.Selected).ToList();
            }
            else
            {
                selectedlist5 = objDcvm.listSmokingSol.Where(x => x.Selected).ToList();
            }

            string smokingsols = string.Empty;
            // Cleared first so the stored Ids reflect only this confirmation and not an earlier
            // one.
            tempSmokingSol.Clear();
            for (int i = 0; i < selectedlist5.Count; i++)
            {
                int count = selectedlist5.Count;

                var check = selectedlist5[i];

                tempSmokingSol.Add(new ListSelectedSmokingSol()
                {
                    SmokingSolId = check.Id
                });

                // Texts are joined with ", " between items but not after the last one; for
                // example, selections "A" and "B" give "A, B".
                smokingsols = smokingsols + check.SmokingSol;
                // This compares the whole accumulated string, so it stops only when "NA" is the
                // first selected item, and tempSmokingSol then holds just that Id; an "NA" further
                // down is joined like any other text.
                if (smokingsols == "NA")
                {
                    break;
                }

                if (i != selectedlist5.Count - 1)
                {
                    smokingsols = smokingsols + ", ";

                }

            }
            // Three outcomes: nothing selected shows "Select" and keeps the checkbox usable, a
            // lone "NA" checks and enables it, and any other caption disables it.
            if(smokingsols == String.Empty)
            {
                smokingsols = "Select";
                this.chkbxSmokingSol.IsEnabled = true;
            }
            if (smokingsols == "NA")
            {
                this.chkbxSmokingSol.IsChecked = true;
                this.chkbxSmokingSol.IsEnabled = true;
            }
            if (smokingsols != "NA" && smokingsols != "Select")
            {
                this.chkbxSmokingSol.IsEnabled = false;
            }
            SmokingBtn.Text = smokingsols;
            // The Add order sets the tab order, so it must match the other restore paths in this
            // class; the user lands on pvtMerchandsing.
            Children.Remove(pvtSmokingSolution);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtMerchandsing;
        }

        private void SmokingBtn_Clicked(object sender, EventArgs e)
        {
            // Forces a full garbage collection before the page swap.
            GC.Collect();
            // Leaves pvtSmokingSolution as the only child; btnOKSmokingSol_Clicked removes it and
            // adds these six tabs back.
            Children.Remove(pvtProfileDetail);
            Children.Remove(pvtCustomerContact);
            Children.Remove(pvtMerchandsing);
            Children.Remove(pvtOutletClassification);
            Children.Remove(pvtVolumnAssessment);
            Children.Remove(pvCompVA);
            Children.Add(pvtSmokingSolution);
            CurrentPage = pvtSmokingSolution;
        }

        /// <summary>
        /// Same page swap as SmokingBtn_Clicked, showing pvtCommOpportunities alone;
        /// btnCommOpp_Clicked reverses it.
        /// </summary>
        private void BtnCO_Clicked(object sender, EventArgs e)
        {

            Children.Remove(pvtProfileDetail);
            Children.Remove(pvtCustomerContact);
            Children.Remove(pvtMerchandsing);
            Children.Remove(pvtOutletClassification);
            Children.Remove(pvtVolumnAssessment);
            Children.Remove(pvCompVA);
            Children.Add(pvtCommOpportunities);
            CurrentPage = pvtCommOpportunities;
        }

        /// <summary>
        /// Mirrors btnOKSmokingSol_Clicked, using listCommClrBind/listComm, tempCommunicationOpp,
        /// chkbxCommopp and the BtnCO caption.
        /// </summary>
        private void btnCommOpp_Clicked(object sender, EventArgs e)
        {
            if (objDcvm.listCommClrBind.Count != 0)
            {
                selectedlist6 = objDcvm.listCommClrBind.Where(x => x.Selected).ToList();
            }
            else
            {
                selectedlist6 = objDcvm.listComm.Where(x => x.Selected).ToList();
            }

            string communicationopps = string.Empty;
            tempCommunicationOpp.Clear();
            for (int i = 0; i < selectedlist6.Count; i++)
            {
                int count = selectedlist6.Count;

                var check = selectedlist6[i];

                tempCommunicationOpp.Add(new ListSelectedCommunicationOpp()
                {
                    CommunicationOppId = check.Id
                });

                communicationopps = communicationopps + check.Communic;
                // As with smoking solutions, only a leading "NA" ends the loop, leaving one Id in
                // tempCommunicationOpp.
                if (communicationopps == "NA")
                {
                    break;
                }

                if (i != selectedlist6.Count - 1)
                {
                    communicationopps = communicationopps + ", ";

                }
                
            }

            if (communicationopps == String.Empty)
            {
                communicationopps = "Select";
                this.chkbxCommopp.IsEnabled = true;
            }
            if (communicationopps == "NA")
            {
                this.chkbxCommopp.IsChecked = true;
                this.chkbxCommopp.IsEnabled = true;
            }
            if (communicationopps != "NA" && communicationopps != "Select")
            {
                this.chkbxCommopp.IsEnabled = false;
            }
            BtnCO.Text = communicationopps;
            // Restores the tabs in the same order as the smoking picker and returns to
            // pvtMerchandsing.
            Children.Remove(pvtCommOpportunities);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtMerchandsing;
        }

        private void txtbxR_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtbxW_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtbxR_Unfocused(object sender, FocusEventArgs e)
        {

        }

        private void txtbxW_Unfocused(object sender, FocusEventArgs e)
        {

        }

        private void txtbxR_Focused(object sender, FocusEventArgs e)
        {

        }

        private void txtbxW1_Focused(object sender, FocusEventArgs e)
        {

        }

        private void btnTemp_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the state of the five save buttons, enables editing of outlet name and town based
        /// on total selling, then shows the stock summary alone.
        /// </summary>
        private void VAOk_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (callstart != null)
                {
                    // Once callend holds a real time rather than DateTime.MinValue, all save
                    // buttons are disabled and dimmed to 0.3 opacity, whatever the customer or
                    // config says.
                    if (callend != DateTime.MinValue)
                    {
                        btnSaveAll.IsEnabled = false; btnSaveAll.Opacity = 0.3;
                        btnSaveAll1.IsEnabled = false; btnSaveAll1.Opacity = 0.3;
                        btnSaveAll2.IsEnabled = false; btnSaveAll2.Opacity = 0.3;
                        btnSaveAll3.IsEnabled = false; btnSaveAll3.Opacity = 0.3;
                        btnSaveAll4.IsEnabled = false; btnSaveAll4.Opacity = 0.3;
                    }
                    else if ((Common.NewCustomer == true))
                    {
                        // For a new customer, only visit completion matters: a completed visit
                        // disables saving and an open one enables it.
                        if (Common.isVisitCompleted == true)
                        {
                            btnSaveAll.IsEnabled = false; btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false; btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false; btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false; btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false; btnSaveAll4.Opacity = 0.3;
                        }
                        else
                        {
                            btnSaveAll.IsEnabled = true; btnSaveAll.Opacity = 1;
                            btnSaveAll1.IsEnabled = true; btnSaveAll1.Opacity = 1;
                            btnSaveAll2.IsEnabled = true; btnSaveAll2.Opacity = 1;
                            btnSaveAll3.IsEnabled = true; btnSaveAll3.Opacity = 1;
                            btnSaveAll4.IsEnabled = true; btnSaveAll4.Opacity = 1;
                        }
                    }
                    else
                    {
                        // isEditable ends up as the RCSEditable value of the last config row for
                        // the user; with no rows it keeps whatever value it already had.
                        lconf = configVM.getDetailsFromConfig(Common.UserId);
                        if (lconf.Count != 0)
                        {
                            foreach (var obj in lconf)
                            {
                                isEditable = obj.RCSEditable;
                            }
                        }
                        if (isEditable)
                        {
                            if (Common.isVisitCompleted == true)
                            {
                                btnSaveAll.IsEnabled = false; btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false; btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false; btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false; btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false; btnSaveAll4.Opacity = 0.3;
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = true; btnSaveAll.Opacity = 1;
                                btnSaveAll1.IsEnabled = true; btnSaveAll1.Opacity = 1;
                                btnSaveAll2.IsEnabled = true; btnSaveAll2.Opacity = 1;
                                btnSaveAll3.IsEnabled = true; btnSaveAll3.Opacity = 1;
                                btnSaveAll4.IsEnabled = true; btnSaveAll4.Opacity = 1;
                            }
                        }
                        else
                        {
                            btnSaveAll.IsEnabled = false; btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false; btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false; btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false; btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false; btnSaveAll4.Opacity = 0.3;
                        }
                    }
                }
                // Enabled on every successful pass so the user can get from the summary back to
                // the tabs.
                btnedit.IsEnabled = true;
                // The outlet fields are disabled only when the text is exactly "0", the value
                // VAAdd_Clicked writes for zero volume; any other text, including empty, enables
                // them.
                if (txtboxTotalSelling.Text != "0")
                {
                    txtboxOutletName.IsEnabled = true;
                    txtboxTown.IsEnabled = true;
                }
                else
                {
                    txtboxOutletName.IsEnabled = false;
                    txtboxTown.IsEnabled = false;
                }
                // Swaps the six main tabs for cntStocksummary; btnedit_Clicked undoes this.
                Children.Remove(pvtProfileDetail);
                Children.Remove(pvtCustomerContact);
                Children.Remove(pvtMerchandsing);
                Children.Remove(pvtOutletClassification);
                Children.Remove(pvtVolumnAssessment);
                Children.Remove(pvCompVA);
                Children.Add(cntStocksummary);
                CurrentPage = cntStocksummary;

            }

            catch (Exception ex)
            {
                // The exception message is shown in an alert; if it is thrown before the page
                // swap, the current page stays as it was.
                DisplayAlert("", ex.Message, "Ok");
            }


        }

        /// <summary>
        /// Rebuilds the item summary from listVAitems and fills the retail, wholesale, total and
        /// third-party text boxes.
        /// </summary>
        private void VAAdd_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cleared so that pressing the button again replaces the summary rows rather than
                // appending duplicates.
                vm2.getitemssummary.Clear();
                int ItemIdSumm = 0;
                string ItemNameSumm = null;
                bool? Activesumm = true;
                string ERPItemCodesumm = null;
                long RetailVoleachitemNormal = 0;
                long WholesaleVoleachitemNormal = 0;
                long RetailVolSumm = 0;
                long wholeVolSumm = 0;
                long totalvolsumnal = 0;
                foreach (var item in vm2.listVAitems)
                {
                    ItemIdSumm = item.ItemId;
                    ItemNameSumm = item.Name;
                    Activesumm = item.Active;
                    ERPItemCodesumm = item.ERPItemCode;
                    RetailVoleachitemNormal = item.RetailVol;
                    WholesaleVoleachitemNormal = item.WholesaleVol;
                    // Running sums are kept as long; for example, items with retail/wholesale of
                    // 10/5 and 3/2 give retail 13, wholesale 7 and total 20.
                    RetailVolSumm += RetailVoleachitemNormal;
                    wholeVolSumm += WholesaleVoleachitemNormal;
                    vm2.getitemssummary.Add(new ListItemsSummery()
                    {
                        ItemId = ItemIdSumm,
                        Name = ItemNameSumm,
                        ERPItemCode = ERPItemCodesumm,
                        RetailVol = RetailVoleachitemNormal,
                        WholesaleVol = WholesaleVoleachitemNormal,
                        Active = Activesumm

                    });

                }
                totalvolsumnal = RetailVolSumm + wholeVolSumm;
                txtbxTotalR.Text = RetailVolSumm.ToString();
                txtbxTotalW.Text = wholeVolSumm.ToString();
                txtboxTotalSelling.Text = totalvolsumnal.ToString();

                // A blank, single-space, null or "0" BAT makes third party equal the whole total,
                // and so does a BAT above the total. Otherwise third party is total minus BAT; for
                // example, total 20 and BAT 8 give 12. Non-numeric BAT text makes Convert.ToInt32
                // throw, which leads to the alert below.
                if (txtbxBAT.Text == "0" || txtbxBAT.Text == "" || txtbxBAT.Text == " " || txtbxBAT.Text == null)
                {
                    txtbxThirdParty.Text = totalvolsumnal.ToString();
                }
                else if (Convert.ToInt32(txtbxBAT.Text) > Convert.ToInt32(txtboxTotalSelling.Text))
                {
                    txtbxThirdParty.Text = totalvolsumnal.ToString();
                }
                else
                {
                    txtbxThirdParty.Text = (Convert.ToInt32(txtboxTotalSelling.Text) - Convert.ToInt32(txtbxBAT.Text)).ToString();
                }
                // Reached only when the totals pass did not throw, so the VA OK button becomes
                // usable only after a completed calculation.
                VAOk.IsEnabled = true;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Reverses the summary swap and lands on the volume assessment tab, so the user can adjust
        /// figures and total them again.
        /// </summary>
        private void btnedit_Clicked(object sender, EventArgs e)
        {
            try
            {
                Children.Remove(cntStocksummary);
                Children.Add(pvtProfileDetail);
                Children.Add(pvtCustomerContact);
                Children.Add(pvtMerchandsing);
                Children.Add(pvtOutletClassification);
                Children.Add(pvCompVA);
                Children.Add(pvtVolumnAssessment);
                CurrentPage = pvtVolumnAssessment;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        private void btnThirdParty_Clicked(object sender, EventArgs e)
        {
            try
            {
               string BatValue= string.Format("{0:n2}", txtbxBAT.Text);
               
                // Empty BAT text is treated as 0 before the comparison.
                if (txtbxBAT.Text == "")
                {
                    txtbxBAT.Text = "0";
                }
                // A BAT above total selling raises an alert and resets BAT to "0", leaving the
                // third-party text as it was; otherwise third party becomes total minus BAT.
                // Conversion errors fall into the empty catch, so the fields stay unchanged and no
                // alert appears.
                if (Convert.ToInt32(txtbxBAT.Text)>Convert.ToInt32(txtboxTotalSelling.Text))
                {
                    DisplayAlert("", "BAT value cannot be greater than total selling", "Ok");
                    txtbxBAT.Text = "0";
                }else
                    txtbxThirdParty.Text = (Convert.ToInt32(txtboxTotalSelling.Text) - Convert.ToInt32(txtbxBAT.Text)).ToString();
            }
            catch (Exception)
            {
            }
        }
    }
}
