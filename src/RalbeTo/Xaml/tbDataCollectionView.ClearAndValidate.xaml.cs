/*
 * Handles input on a carousel data collection form. Numeric entries swap a "0" placeholder for
 * blank on focus and put it back when left empty. Text entries are checked against a character
 * whitelist on every change. Clear buttons refresh a list from objDcvm and re-add the section
 * pages. Tap handlers jump between sections, and the competitor handlers write blank volumes back
 * as 0 and copy the competitor items into getCompsummary before COk returns to the volume page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RalbeTo.Model;
using RalbeTo.ViewModel;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {
        private void txtWholeSaleVol_Focused(object sender, FocusEventArgs e)
        {
            // Blanking the "0" on focus lets the user type a fresh value instead of appending to
            // it, so typing 5 gives "5" rather than "05".
            if (txtWholeSaleVol.Text == "0") 
            {
                txtWholeSaleVol.Text = "";
            }
        }

        private void txtWholeSaleVol_Unfocused(object sender, FocusEventArgs e)
        {
            // Restores the placeholder when the field is left empty or holding a single space; any
            // other whitespace, such as two spaces, is left as typed.
            if (txtWholeSaleVol.Text == " "||txtWholeSaleVol.Text=="")
            {
                txtWholeSaleVol.Text = "0";
            }
        }
        private void txtbxBAT_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every character must pass char.IsDigit for the text to be kept; empty text passes
            // because the loop never runs, so the clear below does not raise a second alert.
            char[] charArr = txtbxBAT.Text.ToCharArray();
            bool result = true;
            for (int i = 0; i < charArr.Length; i++)
            {
                if (!char.IsDigit(charArr[i]))
                {
                    result = false;
                    break;
                }
            }
            if (!result)
            {
                // DisplayAlert is not awaited, so the field is cleared straight away while the
                // alert is still showing; clearing it raises TextChanged again with empty text.
                DisplayAlert("", "Invalid BAT value", "Ok");
                txtbxBAT.Text = "";
            }
        }
        private void OPSclr_Clicked(object sender, System.EventArgs e)
        {
           
            // The button's current text is handed to the view model, which is expected to fill
            // listOtherProductsClrBind from it.
            string OPS = OtherProdSold.Text;
            objDcvm.getOtherProductsoldClrBind(OPS);
            // Setting ItemsSource to null first makes the ListView rebind even when the view model
            // hands back the same list instance, since assigning an identical reference raises no
            // property change.
            lstOtherProductSold1.ItemsSource = null;
            lstOtherProductSold1.ItemsSource = objDcvm.listOtherProductsClrBind;
            // Takes the picker page out of the carousel and appends the six section pages in a
            // fixed order; the page that ends up current differs per clear handler.
            Children.Remove(pvtOtherprodSold);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            // Other products, other-than-BAT, canvass-by and authority clears land on the profile
            // detail page, language lands on customer contact, and smoking and communication
            // clears land on merchandising.
            CurrentPage = pvtProfileDetail;
        }
        private void OTBclr_Clicked(object sender, System.EventArgs e)
        {

            string OTB = OtherThanBat.Text;
            objDcvm.getProductHandleClrBind(OTB);
            lstProductHandle1.ItemsSource = null;
            lstProductHandle1.ItemsSource = objDcvm.listproducthandleClrBind;
            // Same refresh, page rebuild and landing page as the other-products clear, driven by
            // the other-than-BAT text and product handle list.
            Children.Remove(pvtOtherThanBat);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtProfileDetail;
        }
        private void CBclr_Clicked(object sender, System.EventArgs e)
        {

            string CB = Canvassby.Text;
            objDcvm.getCanvassByClrBind(CB);
            lstCanvassBy1.ItemsSource = null;
            lstCanvassBy1.ItemsSource = objDcvm.ListCanvassByClrBind;
            // Same sequence for the canvass-by list.
            Children.Remove(pvtCanvassBy);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtProfileDetail;
        }
        private void AAclr_Clicked(object sender, System.EventArgs e)
        {

            string AA = btnAA.Text;
            objDcvm.getAuthorityAssestmentClrBind(AA);
            lstAuthority1.ItemsSource = null;
            lstAuthority1.ItemsSource = objDcvm.listauthorityAssetClrBind;
            // Same sequence for the authority assessment list.
            Children.Remove(pvtAuthorityAssessment);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtProfileDetail;
        }
        private void LangClr_Clicked(object sender, System.EventArgs e)
        {

            string Lang = LanguageBtn.Text;
            objDcvm.getLanguageClrBind(Lang);
            lstLanguage1.ItemsSource = null;
            lstLanguage1.ItemsSource = objDcvm.listLanguageClrBind;
            // Same sequence for the language list, but the carousel lands on the customer contact
            // page instead.
            Children.Remove(pvtLanguage);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtCustomerContact;
        }
        private void SSclr_Clicked(object sender, System.EventArgs e)
        {

            string SS = SmokingBtn.Text;
            objDcvm.getSmokingSolClrBind(SS);
            lstSmoking.ItemsSource = null;
            lstSmoking.ItemsSource = objDcvm.listSmokingSolClrBind;
            // Same sequence for the smoking list, landing on the merchandising page.
            Children.Remove(pvtSmokingSolution);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtMerchandsing;
        }
        private void CommOppClr_Clicked(object sender, System.EventArgs e)
        {

            string COp = BtnCO.Text;
            objDcvm.getCommClrBind(COp);
            lstCommuOpp1.ItemsSource = null;
            lstCommuOpp1.ItemsSource = objDcvm.listCommClrBind;
            // Same sequence for the communication opportunities list, also landing on
            // merchandising.
            Children.Remove(pvtCommOpportunities);
            Children.Add(pvtProfileDetail);
            Children.Add(pvtCustomerContact);
            Children.Add(pvtMerchandsing);
            Children.Add(pvtOutletClassification);
            Children.Add(pvCompVA);
            Children.Add(pvtVolumnAssessment);
            CurrentPage = pvtMerchandsing;
        }
        /// <summary>
        /// Each tap handler only sets CurrentPage; several handlers lead to the same page, for
        /// example _Tapped and _Tapped_4 both go to customer contact.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            CurrentPage = pvtCustomerContact;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            CurrentPage = pvtMerchandsing;
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            CurrentPage = pvtProfileDetail;
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            CurrentPage = pvtOutletClassification;
        }

        private void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            CurrentPage = pvtCustomerContact;
        }

        private void TapGestureRecognizer_Tapped_5(object sender, EventArgs e)
        {
            CurrentPage = pvtVolumnAssessment;
        }

        private void TapGestureRecognizer_Tapped_6(object sender, EventArgs e)
        {
            CurrentPage = pvtMerchandsing;
        }

        private void TapGestureRecognizer_Tapped_7(object sender, EventArgs e)
        {
            CurrentPage = pvtOutletClassification;
        }

        private void txtbxR_Focused_1(object sender, FocusEventArgs e)
        {
            Entry entry1 = (Entry)sender;
            // The entry is looked up by the name "txtbxR" through the sender's name scope rather
            // than using the sender itself, so the name must be registered in that scope.
            Entry entry = entry1.FindByName<Entry>("txtbxR");
            if (entry.Text == "0")
            {
                entry.Text = "";
            }
        }
        private void txtbxR_Completed(object sender, EventArgs e)
        {
            // Completed fires on the keyboard's return key; here the sender itself is used, and
            // empty or single-space text becomes "0" again.
            Entry entry = (Entry)sender;
            if (entry.Text == "" || entry.Text == " ")
            {
                entry.Text = "0";
            }
        }

        private void txtbxW1_Focused_1(object sender, FocusEventArgs e)
        {
            Entry entry1 = (Entry)sender;
            // Same focus behaviour as txtbxR, resolving the entry named "txtbxW1".
            Entry entry = entry1.FindByName<Entry>("txtbxW1");
            if (entry.Text == "0")
            {
                entry.Text = "";
            }
        }
        private void txtbxW1_Completed(object sender, EventArgs e)
        {
            // Same restore-on-complete rule as txtbxR.
            Entry entry = (Entry)sender;
            if (entry.Text == "" || entry.Text == " ")
            {
                entry.Text = "0";
            }
        }
        private void txtboxTown_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The whitelist allows ASCII letters, digits, space and the listed punctuation; the
            // doubled quote in the verbatim string is one literal double quote. Null or empty text
            // skips the check. Any other character clears the whole field, so "Café" is wiped here
            // while "Main St. 4" is kept.
            if ((txtboxTown.Text != "" && txtboxTown.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtboxTown.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Outlet Name", "OK");
                txtboxTown.Text = string.Empty;
            }
            else
            {
                // Past 100 characters the entry only loses focus, which hides the keyboard; the
                // text is not shortened.
                if (txtboxTown.Text.Length > 100)
                {
                    txtboxTown.Unfocus();
                }
            }
        }

        private void txtOutlet_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same check as the other text fields except that é is also allowed, so an outlet name
            // like "Café" is kept here.
            if ((txtOutlet.Text != "" && txtOutlet.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtOutlet.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""*é ]*$")))
            {
                DisplayAlert("Alert", "Invalid Outlet Name", "OK");
                txtOutlet.Text = string.Empty;
            }
            else
            {
                if (txtOutlet.Text.Length > 100)
                {
                    txtOutlet.Unfocus();
                }
            }
        }
        private void txtStreet_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same whitelist and 100-character rule, with a street-specific alert.
            if ((txtStreet.Text != "" && txtStreet.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtStreet.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Street Name", "OK");
                txtStreet.Text = string.Empty;
            }
            else
            {
                if (txtStreet.Text.Length > 100)
                {
                    txtStreet.Unfocus();
                }
            }
        }
        private void txtVillage_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same whitelist and length rule for the village field.
            if ((txtVillage.Text != "" && txtVillage.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtVillage.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Village", "OK");
                txtVillage.Text = string.Empty;
            }
            else
            {
                if (txtVillage.Text.Length > 100)
                {
                    txtVillage.Unfocus();
                }
            }
        }
        private void txtTown_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same whitelist and length rule for the town field.
            if ((txtTown.Text != "" && txtTown.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtTown.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Town", "OK");
                txtTown.Text = string.Empty;
            }
            else
            {
                if (txtTown.Text.Length > 100)
                {
                    txtTown.Unfocus();
                }
            }
        }
        private void txtFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same whitelist and length rule for the first name field.
            if ((txtFirstName.Text != "" && txtFirstName.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtFirstName.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Name", "OK");
                txtFirstName.Text = string.Empty;
            }
            else
            {
                if (txtFirstName.Text.Length > 100)
                {
                    txtFirstName.Unfocus();
                }
            }
        }
        private void txtboxOutletName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same whitelist and length rule for the outlet name field.
            if ((txtboxOutletName.Text != "" && txtboxOutletName.Text != null) && (!System.Text.RegularExpressions.Regex.IsMatch(txtboxOutletName.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$")))
            {
                DisplayAlert("Alert", "Invalid Outlet Name", "OK");
                txtboxOutletName.Text = string.Empty;
            }
            else
            {
                if (txtboxOutletName.Text.Length > 100)
                {
                    txtboxOutletName.Unfocus();
                }
            }
        }

        private void TxtCR_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;
            if (entry.Text != null)
            {
                // A blank field writes 0 straight into the bound ListCompetitorVA, so the summary
                // sees 0 while the field stays blank for typing. The cast throws if the entry's
                // BindingContext is another type.
                if (entry.Text == " " || entry.Text == "")
                {
                    ((ListCompetitorVA)((Entry)(sender)).BindingContext).RetailVol = 0;
                    return;
                }
                // Any non-digit clears the whole field rather than just the bad character; the
                // cleared text then re-enters this handler and takes the blank branch above.
                char[] charArr = entry.Text.ToCharArray();
                bool result = true;
                for (int i = 0; i < charArr.Length; i++)
                {
                    if (!char.IsDigit(charArr[i]))
                    {
                        result = false;
                        break;
                    }
                }
                if (result == false)
                {
                    entry.Text = "";
                }
                else if (entry.Text != "0")
                {
                    int o = 0;
                    // All-digit text can still fail to parse, for example "99999999999" exceeds
                    // int.MaxValue (2147483647), or digits from other scripts that char.IsDigit
                    // accepts but int.TryParse rejects; both clear the field. "0" skips the parse.
                    if (int.TryParse(entry.Text, out o) == false)
                    {
                        entry.Text = "";
                    }
                }
            }
        }

        private void TxtCR_Focused(object sender, FocusEventArgs e)
        {
            Entry entry1 = (Entry)sender;
            // Resolves the entry named "txtCR" through the sender's name scope before clearing its
            // "0" placeholder.
            Entry entry = entry1.FindByName<Entry>("txtCR");
            if (entry.Text == "0")
            {
                entry.Text = "";
            }
        }

        private void TxtCR_Completed(object sender, EventArgs e)
        {
            Entry entry = (Entry)sender;
            if (entry.Text == "" || entry.Text == " ")
            {
                entry.Text = "0";
            }
        }

        private void TxtCWh_Completed(object sender, EventArgs e)
        {
            // Restores "0" on return for the competitor wholesale field, matching TxtCR_Completed.
            Entry entry = (Entry)sender;
            if (entry.Text == "" || entry.Text == " ")
            {
                entry.Text = "0";
            }
        }

        private void TxtCWh_Focused(object sender, FocusEventArgs e)
        {
            Entry entry1 = (Entry)sender;
            // Same focus rule as TxtCR, for the entry named "txtCWh".
            Entry entry = entry1.FindByName<Entry>("txtCWh");
            if (entry.Text == "0")
            {
                entry.Text = "";
            }
        }

        private void TxtCWh_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;
            if (entry.Text != null)
            {
                // Mirror of TxtCR_TextChanged, except that a blank field resets WholesaleVol on
                // the bound item.
                if (entry.Text == " " || entry.Text == "")
                {
                    ((ListCompetitorVA)((Entry)(sender)).BindingContext).WholesaleVol = 0;
                    return;
                }
                char[] charArr = entry.Text.ToCharArray();
                bool result = true;
                for (int i = 0; i < charArr.Length; i++)
                {
                    if (!char.IsDigit(charArr[i]))
                    {
                        result = false;
                        break;
                    }
                }
                if (result == false)
                {
                    entry.Text = "";
                }
                else if (entry.Text != "0")
                {
                    int o = 0;
                    if (int.TryParse(entry.Text, out o) == false)
                    {
                        entry.Text = "";
                    }
                }
            }
        }

        private void CAdd_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // getCompsummary is cleared first so repeated clicks rebuild it rather than
                // appending duplicates. Each entry is a new ListCompetitorVA copied from
                // vmComp.listCompetitorVAitems, so later edits to the source items do not change
                // it.
                getCompsummary.Clear();
                int CompItemId = 0;
                string Name = null;
                long RetailVolume = 0;
                long WholesaleVolume = 0;
                long TotalCompRetailVolume = 0;
                long TotalCompwholeSaleVolume = 0;
                foreach (var item in vmComp.listCompetitorVAitems)
                {
                    CompItemId = item.CompItemId;
                    Name = item.Name;
                    RetailVolume = item.RetailVol;
                    WholesaleVolume = item.WholesaleVol;
                    // Totals are kept as long running sums; two items with retail volumes 3 and 5
                    // leave TotalCompRetailVolume at 8.
                    TotalCompRetailVolume = TotalCompRetailVolume + RetailVolume;
                    TotalCompwholeSaleVolume = TotalCompwholeSaleVolume + WholesaleVolume;
                    getCompsummary.Add(new ListCompetitorVA { CompItemId = CompItemId, Name = Name, RetailVol = RetailVolume, WholesaleVol = WholesaleVolume });
                }
                // COk becomes usable and fully opaque once the summary has been rebuilt.
                COk.IsEnabled = true;
                COk.Opacity = 1;
            }
            catch (Exception ex)
            {
                // Any exception while building the summary is shown as an alert, and COk keeps its
                // previous state because the enabling lines are skipped.
                DisplayAlert("", ex.Message, "Ok");
            }

        }

        private void COk_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // Returns to the volume assessment page and greys COk out again at 0.3 opacity;
                // within this file only CAdd_Clicked turns it back on.
                CurrentPage = pvtVolumnAssessment;
                COk.IsEnabled = false;
                COk.Opacity = 0.3;

            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }

        }
    }
}
