/*
 * Event handlers for a carousel data-collection page: a status picker decides which carousel pages
 * and form controls are present and whether five save buttons can be used, while the volume
 * entries are kept to whole numbers and five checkboxes each switch off a paired control. The
 * status handler shares state with the rest of the class through the static Common flags
 * (NewCustomer, isVisitCompleted, UserId, flgStatus) and the fields lconf, isEditable and
 * configVM. The save buttons are usable only when the visit is not completed and either the
 * customer is new or the user's configuration marks the record editable. Volume handlers clear any
 * text that is not an all-digit Int32, and the retail entry swaps a "0" placeholder in and out as
 * focus changes.
 */
using TORVANEX;
using Plugin.DeviceInfo;
using RalbeTo.ViewModel;

using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tbDataCollectionView : CarouselPage
    {
        /// <summary>
        /// Runs on every change of the status picker. It sets the five save buttons from
        /// NewCustomer, isVisitCompleted and the user's config, then adds or removes carousel pages
        /// and form controls depending on the chosen index. Index 0 touches only the buttons, index
        /// 2 removes pages, index 1 restores them, and any other nonzero index only clears
        /// flgStatus. The button rule is evaluated twice on the nonzero path, once before and once
        /// after the page changes, with the same inputs each time.
        /// </summary>
        private void lstStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The empty catch swallows any exception, so a failure partway through leaves whatever
            // buttons, pages or flags were already changed in their new state and raises nothing
            // to the caller.
            try
            {
                // Index 0 is routed to the button-only branch at the end of the method, so
                // choosing it changes neither the carousel pages nor Common.flgStatus.
                if (lstStatus.SelectedIndex != 0)
                {
                    // A new customer skips the config lookup entirely; only isVisitCompleted
                    // decides the buttons for them.
                    if (Common.NewCustomer)
                    {
                        // A completed visit disables saving regardless of the other flags.
                        if (Common.isVisitCompleted)
                        {
                            // Disabled buttons are dimmed to 0.3 opacity so their state is
                            // visible; every disable block sets both properties on all five
                            // buttons together.
                            btnSaveAll.IsEnabled = false;
                            btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false;
                            btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false;
                            btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false;
                            btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false;
                            btnSaveAll4.Opacity = 0.3;
                        }
                        else
                        {
                            // Enabled buttons get full opacity, undoing the 0.3 dimming from an
                            // earlier change.
                            btnSaveAll.IsEnabled = true;
                            btnSaveAll.Opacity = 1;
                            btnSaveAll1.IsEnabled = true;
                            btnSaveAll1.Opacity = 1;
                            btnSaveAll2.IsEnabled = true;
                            btnSaveAll2.Opacity = 1;
                            btnSaveAll3.IsEnabled = true;
                            btnSaveAll3.Opacity = 1;
                            btnSaveAll4.IsEnabled = true;
                            btnSaveAll4.Opacity = 1;
                        }
                    }
                    else
                    {
                        // For an existing customer the editable flag comes from the config rows
                        // for Common.UserId, read again on every selection change rather than
                        // cached.
                        lconf = configVM.getDetailsFromConfig(Common.UserId);
                        // When rows exist, the loop keeps overwriting isEditable, so the last row
                        // wins; for rows with RCSEditable true then false the result is false and
                        // saving is disabled. With no rows, isEditable keeps whatever value it
                        // held before this call.
                        if (lconf.Count != 0)
                        {
                            foreach (var l in lconf)
                            {
                                isEditable = l.RCSEditable;
                            }
                        }
                        // Editable existing customers follow the same completed-visit rule as new
                        // customers.
                        if (isEditable)
                        {
                            if (Common.isVisitCompleted)
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = true;
                                btnSaveAll.Opacity = 1;
                                btnSaveAll1.IsEnabled = true;
                                btnSaveAll1.Opacity = 1;
                                btnSaveAll2.IsEnabled = true;
                                btnSaveAll2.Opacity = 1;
                                btnSaveAll3.IsEnabled = true;
                                btnSaveAll3.Opacity = 1;
                                btnSaveAll4.IsEnabled = true;
                                btnSaveAll4.Opacity = 1;
                            }
                        }
                        else
                        {
                            // A non-editable existing customer cannot save even when the visit is
                            // still open.
                            btnSaveAll.IsEnabled = false;
                            btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false;
                            btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false;
                            btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false;
                            btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false;
                            btnSaveAll4.Opacity = 0.3;
                        }
                    }
                    // Index 2 strips the form down: six carousel pages are removed and the
                    // periphery, canvassing, share and authority controls are hidden.
                    if (lstStatus.SelectedIndex == 2)
                    {
                        RarrowImg.IsVisible = false;
                        // These pages are removed from the CarouselPage's Children, so the user
                        // can no longer swipe to them until index 1 puts them back.
                        Children.Remove(pvtCustomerContact);
                        Children.Remove(pvtMerchandsing);
                        Children.Remove(pvtOutletClassification);
                        Children.Remove(pvtVolumnAssessment);
                        Children.Remove(pvCompVA);
                        Children.Remove(cntStocksummary);
                        // Each label is hidden together with its input so no orphaned caption
                        // remains on the page.
                        lblPeriphery.IsVisible = false;
                        lstPeriphery.IsVisible = false;
                        lblCavassing.IsVisible = false;
                        lstCanvassing.IsVisible = false;
                        lblShare.IsVisible = false;
                        lstShare.IsVisible = false;
                        lblAuthority.IsVisible = false;
                        btnAA.IsVisible = false;
                        // flgStatus is set only here and is cleared on every other nonzero index,
                        // so it is true exactly while index 2 was the last nonzero choice.
                        Common.flgStatus = true;

                        // Same button rule as above, re-run after the page changes with unchanged
                        // inputs.
                        if (Common.NewCustomer)
                        {
                            if (Common.isVisitCompleted)
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = true;
                                btnSaveAll.Opacity = 1;
                                btnSaveAll1.IsEnabled = true;
                                btnSaveAll1.Opacity = 1;
                                btnSaveAll2.IsEnabled = true;
                                btnSaveAll2.Opacity = 1;
                                btnSaveAll3.IsEnabled = true;
                                btnSaveAll3.Opacity = 1;
                                btnSaveAll4.IsEnabled = true;
                                btnSaveAll4.Opacity = 1;
                            }
                        }
                        else
                        {
                            // Config is read a second time here; the last-row-wins and empty-list
                            // behaviour is the same as in the first lookup.
                            lconf = configVM.getDetailsFromConfig(Common.UserId);
                            if (lconf.Count != 0)
                            {
                                foreach (var l in lconf)
                                {
                                    isEditable = l.RCSEditable;
                                }
                            }
                            if (isEditable)
                            {
                                if (Common.isVisitCompleted)
                                {
                                    btnSaveAll.IsEnabled = false;
                                    btnSaveAll.Opacity = 0.3;
                                    btnSaveAll1.IsEnabled = false;
                                    btnSaveAll1.Opacity = 0.3;
                                    btnSaveAll2.IsEnabled = false;
                                    btnSaveAll2.Opacity = 0.3;
                                    btnSaveAll3.IsEnabled = false;
                                    btnSaveAll3.Opacity = 0.3;
                                    btnSaveAll4.IsEnabled = false;
                                    btnSaveAll4.Opacity = 0.3;
                                }
                                else
                                {
                                    btnSaveAll.IsEnabled = true;
                                    btnSaveAll.Opacity = 1;
                                    btnSaveAll1.IsEnabled = true;
                                    btnSaveAll1.Opacity = 1;
                                    btnSaveAll2.IsEnabled = true;
                                    btnSaveAll2.Opacity = 1;
                                    btnSaveAll3.IsEnabled = true;
                                    btnSaveAll3.Opacity = 1;
                                    btnSaveAll4.IsEnabled = true;
                                    btnSaveAll4.Opacity = 1;
                                }
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                        }
                    }
                    else
                    {
                        // Only index 1 restores the pages and controls; an index of 3 or more
                        // leaves the carousel as it is and just clears flgStatus.
                        if (lstStatus.SelectedIndex == 1)
                        {
                            // Pages are appended to the end of Children in this order, so after a
                            // restore pvCompVA sits before pvtVolumnAssessment, which is not the
                            // order they are removed in. The adds do not check whether a page is
                            // already a child.
                            Children.Add(pvtCustomerContact);
                            Children.Add(pvtMerchandsing);
                            Children.Add(pvtOutletClassification);
                            Children.Add(pvCompVA);
                            Children.Add(pvtVolumnAssessment);
                            Children.Add(cntStocksummary);
                            // Restores the visibility of every control hidden by the index 2
                            // branch, including the arrow image.
                            lblPeriphery.IsVisible = true;
                            lstPeriphery.IsVisible = true;
                            lblCavassing.IsVisible = true;
                            lstCanvassing.IsVisible = true;
                            lblShare.IsVisible = true;
                            lstShare.IsVisible = true;
                            lblAuthority.IsVisible = true;
                            btnAA.IsVisible = true;
                            RarrowImg.IsVisible = true;

                        }
                        // Runs for every nonzero index other than 2, whether or not the pages were
                        // restored above.
                        Common.flgStatus = false;
                        // Button rule again, identical to the branches above.
                        if (Common.NewCustomer)
                        {
                            if (Common.isVisitCompleted)
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = true;
                                btnSaveAll.Opacity = 1;
                                btnSaveAll1.IsEnabled = true;
                                btnSaveAll1.Opacity = 1;
                                btnSaveAll2.IsEnabled = true;
                                btnSaveAll2.Opacity = 1;
                                btnSaveAll3.IsEnabled = true;
                                btnSaveAll3.Opacity = 1;
                                btnSaveAll4.IsEnabled = true;
                                btnSaveAll4.Opacity = 1;
                            }
                        }
                        else
                        {
                            // Third copy of the config lookup, with the same last-row-wins result.
                            lconf = configVM.getDetailsFromConfig(Common.UserId);
                            if (lconf.Count != 0)
                            {
                                foreach (var l in lconf)
                                {
                                    isEditable = l.RCSEditable;
                                }
                            }
                            if (isEditable)
                            {
                                if (Common.isVisitCompleted)
                                {
                                    btnSaveAll.IsEnabled = false;
                                    btnSaveAll.Opacity = 0.3;
                                    btnSaveAll1.IsEnabled = false;
                                    btnSaveAll1.Opacity = 0.3;
                                    btnSaveAll2.IsEnabled = false;
                                    btnSaveAll2.Opacity = 0.3;
                                    btnSaveAll3.IsEnabled = false;
                                    btnSaveAll3.Opacity = 0.3;
                                    btnSaveAll4.IsEnabled = false;
                                    btnSaveAll4.Opacity = 0.3;
                                }
                                else
                                {
                                    btnSaveAll.IsEnabled = true;
                                    btnSaveAll.Opacity = 1;
                                    btnSaveAll1.IsEnabled = true;
                                    btnSaveAll1.Opacity = 1;
                                    btnSaveAll2.IsEnabled = true;
                                    btnSaveAll2.Opacity = 1;
                                    btnSaveAll3.IsEnabled = true;
                                    btnSaveAll3.Opacity = 1;
                                    btnSaveAll4.IsEnabled = true;
                                    btnSaveAll4.Opacity = 1;
                                }
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                        }
                    }
                }
                else
                {
                    // Index 0 path: only the save buttons are recomputed; pages, controls and
                    // flgStatus keep their current state.
                    if (Common.NewCustomer)
                    {
                        if (Common.isVisitCompleted)
                        {
                            btnSaveAll.IsEnabled = false;
                            btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false;
                            btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false;
                            btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false;
                            btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false;
                            btnSaveAll4.Opacity = 0.3;
                        }
                        else
                        {
                            btnSaveAll.IsEnabled = true;
                            btnSaveAll.Opacity = 1;
                            btnSaveAll1.IsEnabled = true;
                            btnSaveAll1.Opacity = 1;
                            btnSaveAll2.IsEnabled = true;
                            btnSaveAll2.Opacity = 1;
                            btnSaveAll3.IsEnabled = true;
                            btnSaveAll3.Opacity = 1;
                            btnSaveAll4.IsEnabled = true;
                            btnSaveAll4.Opacity = 1;
                        }
                    }
                    else
                    {
                        // Same config lookup as on the other paths; an empty result leaves the
                        // previous isEditable in force.
                        lconf = configVM.getDetailsFromConfig(Common.UserId);
                        if (lconf.Count != 0)
                        {
                            foreach (var l in lconf)
                            {
                                isEditable = l.RCSEditable;
                            }
                        }
                        if (isEditable)
                        {
                            if (Common.isVisitCompleted)
                            {
                                btnSaveAll.IsEnabled = false;
                                btnSaveAll.Opacity = 0.3;
                                btnSaveAll1.IsEnabled = false;
                                btnSaveAll1.Opacity = 0.3;
                                btnSaveAll2.IsEnabled = false;
                                btnSaveAll2.Opacity = 0.3;
                                btnSaveAll3.IsEnabled = false;
                                btnSaveAll3.Opacity = 0.3;
                                btnSaveAll4.IsEnabled = false;
                                btnSaveAll4.Opacity = 0.3;
                            }
                            else
                            {
                                btnSaveAll.IsEnabled = true;
                                btnSaveAll.Opacity = 1;
                                btnSaveAll1.IsEnabled = true;
                                btnSaveAll1.Opacity = 1;
                                btnSaveAll2.IsEnabled = true;
                                btnSaveAll2.Opacity = 1;
                                btnSaveAll3.IsEnabled = true;
                                btnSaveAll3.Opacity = 1;
                                btnSaveAll4.IsEnabled = true;
                                btnSaveAll4.Opacity = 1;
                            }
                        }
                        else
                        {
                            btnSaveAll.IsEnabled = false;
                            btnSaveAll.Opacity = 0.3;
                            btnSaveAll1.IsEnabled = false;
                            btnSaveAll1.Opacity = 0.3;
                            btnSaveAll2.IsEnabled = false;
                            btnSaveAll2.Opacity = 0.3;
                            btnSaveAll3.IsEnabled = false;
                            btnSaveAll3.Opacity = 0.3;
                            btnSaveAll4.IsEnabled = false;
                            btnSaveAll4.Opacity = 0.3;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates a per-item retail volume entry whose BindingContext must be a
        /// ListItemsInItemMaster, or the cast throws. Blank text resets the item's RetailVol to 0,
        /// while any other text must be all digits and fit in an Int32 or it is cleared.
        /// </summary>
        private void txtbxR_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            // The sender is cast rather than using a named control, so one handler can serve every
            // row entry that shares it.
            Entry rp = (Entry)sender;
            if (rp.Text != null)
            {
                // Only "" and a single space count as blank; text such as two spaces falls through
                // to the digit check, fails it, and is cleared.
                if (rp.Text == " " || rp.Text == "")
                {
                    ((ListItemsInItemMaster)((Entry)sender).BindingContext).RetailVol = 0;
                    return;
                }
                // char.IsDigit also accepts non-ASCII decimal digits, which pass this scan but are
                // then rejected by Int32.TryParse below, so they are cleared too.
                Char[] field_characters = rp.Text.ToCharArray();
                bool allDigits = true;
                for (int j = 0; j < field_characters.Length; j++)
                {
                    char field_character = field_characters[j];
                    if ((!char.IsDigit(field_character)))
                    {
                        allDigits = false;
                        break;
                    }
                }
                // Setting Text to "" raises TextChanged again, and that second call takes the
                // blank branch and sets RetailVol to 0.
                if (!allDigits)
                {
                    rp.Text = "";
                    return;
                }
                else
                {
                    // "0" is already known to be a valid number, so parsing is skipped for it.
                    if (rp.Text != "0")
                    {
                        int n;
                        // All-digit text can still overflow Int32: "3000000000" exceeds
                        // 2147483647, TryParse returns false, and the text is cleared. Leading
                        // zeros such as "007" parse and are kept.
                        if (!Int32.TryParse(rp.Text, out n))
                        {
                            rp.Text = "";
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Wholesale counterpart of the retail row handler: blank text sets the bound item's
        /// WholesaleVol to 0, and non-digit or out-of-range text is cleared.
        /// </summary>
        private void txtbxW1_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry rt = (Entry)sender;
            if (rt.Text != null)
            {
                // As with retail, only "" or one space is treated as blank and reset to 0.
                if (rt.Text == " " || rt.Text == "")
                {
                    ((ListItemsInItemMaster)((Entry)sender).BindingContext).WholesaleVol = 0;
                    return;
                }
                Char[] field_characters = rt.Text.ToCharArray();
                bool allDigits = true;
                for (int j = 0; j < field_characters.Length; j++)
                {
                    char field_character = field_characters[j];
                    if ((!char.IsDigit(field_character)))
                    {
                        allDigits = false;
                        break;
                    }
                }
                // Clearing the text re-enters this handler with "", which then zeroes
                // WholesaleVol.
                if (!allDigits)
                {
                    rt.Text = "";
                    return;
                }
                else
                {
                    if (rt.Text != "0")
                    {
                        int n;
                        // Overflow example: "2147483648" is one past Int32.MaxValue, so it is
                        // rejected and cleared.
                        if (!Int32.TryParse(rt.Text, out n))
                        {
                            rt.Text = "";
                        }
                    }


                }
            }


        }

        /// <summary>
        /// Checking the box disables OtherProdSold; unchecking enables it again.
        /// </summary>
        private void chkbxOtherProductSold_Checked(object sender, EventArgs e)
        {
            try
            {
                if (chkbxOtherProductSold.IsChecked)
                {
                    OtherProdSold.IsEnabled = false;


                }
                else
                {
                    OtherProdSold.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checking the box disables Canvassby; unchecking restores it.
        /// </summary>
        private void chkbxCanvassBy_Checked(object sender, EventArgs e)
        {
            try
            {
                if (chkbxCanvassBy.IsChecked)
                {
                    Canvassby.IsEnabled = false;
                }
                else
                {
                    Canvassby.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checking the box disables OtherThanBat; unchecking restores it.
        /// </summary>
        private void chkbxProductHandler_Checked(object sender, EventArgs e)
        {
            try
            {
                if (chkbxProductHandler.IsChecked)
                {
                    OtherThanBat.IsEnabled = false;
                }
                else
                {
                    OtherThanBat.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checking the box disables SmokingBtn; unchecking restores it.
        /// </summary>
        private void chkbxSmokingSol_Checked(object sender, EventArgs e)
        {
            try
            {
                if (chkbxSmokingSol.IsChecked)
                {
                    SmokingBtn.IsEnabled = false;
                }
                else
                {
                    SmokingBtn.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checking the box disables BtnCO; unchecking restores it.
        /// </summary>
        private void chkbxCommopp_Checked(object sender, EventArgs e)
        {
            try
            {
                if (chkbxCommopp.IsChecked)
                {
                    BtnCO.IsEnabled = false;
                }
                else
                {
                    BtnCO.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates the page-level retail volume entry. Unlike the row handlers it reads the named
        /// control rather than the sender, warns the user with an alert on non-digit input, and
        /// writes nothing to a bound model.
        /// </summary>
        private void txtRetailVol_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This tests the control reference, not its Text, so ToCharArray below is called on
            // whatever Text holds.
            if (txtRetailVol != null)
            {
                // Empty text produces no characters, so allDigits stays true and the empty text is
                // accepted without an alert.
                Char[] field_characters = txtRetailVol.Text.ToCharArray();
                bool allDigits = true;
                for (int j = 0; j < field_characters.Length; j++)
                {
                    char field_character = field_characters[j];
                    if ((!char.IsDigit(field_character)))
                    {
                        allDigits = false;
                        break;
                    }
                }
                // DisplayAlert returns a Task that is not awaited, so the text is cleared
                // immediately while the alert is still showing.
                if (!allDigits)
                {
                    DisplayAlert("", "Invalid Quantity", "Ok");
                    txtRetailVol.Text = "";
                    return;
                }
                else if (txtRetailVol.Text != "" && txtRetailVol.Text != " " && txtRetailVol.Text != null)
                {
                    // Reached only for non-empty all-digit text; a value above 2147483647 fails
                    // TryParse and is cleared without an alert.
                    int n;
                    if (!Int32.TryParse(txtRetailVol.Text, out n))
                    {
                        txtRetailVol.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Same validation as txtRetailVol_TextChanged, applied to the page-level wholesale entry.
        /// </summary>
        private void txtWholeSaleVol_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtWholeSaleVol != null)
            {
                Char[] field_characters = txtWholeSaleVol.Text.ToCharArray();
                bool allDigits = true;
                for (int j = 0; j < field_characters.Length; j++)
                {
                    char field_character = field_characters[j];
                    if ((!char.IsDigit(field_character)))
                    {
                        allDigits = false;
                        break;
                    }
                }
                // The alert is not awaited; clearing the text re-fires this handler with "", which
                // passes the digit scan silently.
                if (!allDigits)
                {
                    DisplayAlert("", "Invalid Quantity", "Ok");
                    txtWholeSaleVol.Text = "";
                    return;
                }

                else if (txtWholeSaleVol.Text != "" && txtWholeSaleVol.Text != " " && txtWholeSaleVol.Text != null)
                {
                    // All-digit text that overflows Int32 is cleared here without any alert.
                    int n;
                    if (!Int32.TryParse(txtWholeSaleVol.Text, out n))
                    {
                        txtWholeSaleVol.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Removes the "0" placeholder when the retail entry gains focus, so typing does not
        /// produce values like "05".
        /// </summary>
        private void txtRetailVol_Focused(object sender, FocusEventArgs e)
        {
            if (txtRetailVol.Text == "0")
            {
                txtRetailVol.Text = "";
            }
        }

        /// <summary>
        /// Puts "0" back when the retail entry loses focus empty or holding a single space, so it
        /// never stays blank; paired with the focus handler above.
        /// </summary>
        private void txtRetailVol_Unfocused(object sender, FocusEventArgs e)
        {
            if (txtRetailVol.Text == "" || txtRetailVol.Text == " ")
            {
                txtRetailVol.Text = "0";
            }
        }
    }


}
