/*
 * Builds and saves the investment part of a shopper visit inside a carousel page. The Add handler
 * walks the investment items in vm.getitemss and checks each one's In Use, New and Repair flags.
 * If any item has a rejected combination, its flags are cleared and the list is rebound. Otherwise
 * the valid items go into invsummary, with a preselected supplier, and the OK button is enabled.
 * OK swaps the entry pages for the summary page, and Back swaps them back. Save turns each summary
 * row into a record with a generated investment number and a supplier id, then hands the whole
 * list to vm.InvestmentsSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using RalbeTo.ViewModel;
using System.Net.NetworkInformation;

using TORVANEX;


namespace RalbeTo.Xaml
{
    public partial class tbImpactShoper : CarouselPage
    {
        private void Btnadd_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Stamps the investment end time on every Add click, so the last click before
                // saving is the one recorded.
                Common.InvEndDateTime = DateTime.Now;
                // All three working lists are cleared first, so pressing Add again rebuilds them
                // from scratch instead of adding to the rows of an earlier click.
                invsummary.Clear();
                invsummaryTest.Clear();
                invsummarymiddle.Clear();

                int investmentid = 0;
                string investmentname = null;
                bool? inUse = false;
                bool? NewB = false;
                bool? RepairB = false;
                int? SupId = 0;
                int currentindex = 0;
                String Available = "";
                String New = "";
                String Repair = "";
                ListSupplier SelectedSupplier = null;
                bool? editable = true;
                bool? inProgress = false;
                bool? LabelVisible = false;

                // Reloads vm2.SupplierList before any lookup below, so the First calls and index
                // searches run against the current list.
                vm2.getSupplierList();
                int count = 0;
                foreach (InvestmentTypesSet it in vm.getitemss)
                {
                    investmentid = it.investmentid;
                    investmentname = it.investmentname;
                    inUse = it.inUse;
                    NewB = it.NewB;
                    RepairB = it.RepairB;
                    SupId = it.SupplierId;
                    editable = it.editable;


                    // A non-editable item is shown as in progress, with its label visible; Save
                    // later skips rows flagged in progress.
                    if(it.editable == false)
                    {
                        LabelVisible = true;
                        inProgress = true;
                    }
                    else if(it.editable == true)
                    {
                        LabelVisible = false;
                        inProgress = false;
                    }


                    //Data Entry Filling
                    if (SupId != 0)
                    {
                        // First throws when no supplier has this OriginalId; the outer catch then
                        // shows the exception message and nothing is bound.
                        SelectedSupplier = vm2.SupplierList.First(a => a.OriginalId == SupId);
                        int supplierindex = 0;
                        // Finds the position of the matching supplier for the picker; for example,
                        // with OriginalIds [0, 5, 7] and SupId 7, currentindex becomes 2.
                        foreach(ListSupplier item in vm2.SupplierList)
                        {
                            if(item.OriginalId == SupId)
                            {
                                currentindex = supplierindex;
                            }
                            supplierindex++;
                         }

                    }
                    else if(SupId == 0)
                    {
                        SelectedSupplier = vm2.SupplierList.First(a => a.OriginalId == SupId);
                        currentindex = 0;
                    }

                    //Data Entry Filling_ENd

                    int invsummarymiddlecount1 = 0;

                  
                    // Rejected combinations are all three flags; Repair without In Use; In Use
                    // with New; and New with Repair. Accepted ones are In Use only, New only, and
                    // In Use with Repair.
                    if (inUse == true && NewB == true && RepairB == true)
                    {
                        invsummarymiddle.Add(new InvestmentTypesSummary
                        {
                            investmentid = investmentid
                        });

                        invsummarymiddlecount1 = invsummarymiddlecount1 + 1;
                        count = count + 1;
                    }
                    else if (inUse == false && RepairB == true)
                    {
                        invsummarymiddle.Add(new InvestmentTypesSummary
                        {
                            investmentid = investmentid
                        });

                        invsummarymiddlecount1 = invsummarymiddlecount1 + 1;
                        count = count + 1;
                    }
                    else if (inUse == true && NewB == true)
                    {
                        invsummarymiddle.Add(new InvestmentTypesSummary
                        {
                            investmentid = investmentid
                        });

                        invsummarymiddlecount1 = invsummarymiddlecount1 + 1;
                        count = count + 1;
                    }
                    else if (NewB == true && RepairB == true)
                    {
                        invsummarymiddle.Add(new InvestmentTypesSummary
                        {
                            investmentid = investmentid
                        });

                        invsummarymiddlecount1 = invsummarymiddlecount1 + 1;
                        count = count + 1;
                    }


                    // The flags become display strings for the summary row: "ava" or null for In
                    // Use, and "yes" or null for New and Repair; Save tests these strings, not the
                    // bools.
                    if (inUse == true)
                    {
                        Available = "ava";
                    }
                    else
                        Available = null;
                    if (NewB == true)
                    {
                        New = "yes";
                    }
                    else
                        New = null;
                    if (RepairB == true)
                    {
                        Repair = "yes";
                    }
                    else
                        Repair = null;
                    
                   




                    // Items with no flag set produce no summary row at all.
                    if (inUse == false && NewB == false && RepairB == false)
                    {
                        continue;
                    }
                  
                    
                    

                    if (invsummarymiddlecount1 == 0)
                    {
                        // An item that is only In Use gets the supplier whose OriginalId is 0 and
                        // picker index 0, and is made non-editable; Save recognises this shape and
                        // stores supplier 0 without checking the picker.
                        if (inUse == true && NewB == false && RepairB == false && editable == true)
                        {
                            SelectedSupplier = vm2.SupplierList.First(a => a.OriginalId == 0);
                            currentindex = 0;
                            editable = false;
                             invsummary.Add(new InvestmentTypesSummary
                            {
                                investmentid = investmentid,
                                investmentname = investmentname,
                                Available = Available,
                                New = New,
                                Repair = Repair,
                                SupplierId = currentindex,
                                SupplierListToPic = vm2.SupplierList,
                                ToselectedItem = SelectedSupplier,
                                editableO = editable,
                                inProgress = inProgress,
                                LabelVisible = LabelVisible
                            });
                             continue;
                        }   
                       

                        // Every other accepted item keeps the supplier found from its own SupId,
                        // so the picker opens on the saved choice.
                        invsummary.Add(new InvestmentTypesSummary
                        {
                            investmentid = investmentid,
                            investmentname = investmentname,
                            Available = Available,
                            New = New,
                            Repair = Repair,
                            SupplierId = currentindex,
                            SupplierListToPic = vm2.SupplierList,
                            ToselectedItem = SelectedSupplier,
                            editableO = editable,
                            inProgress = inProgress,
                            LabelVisible = LabelVisible
                        });
                    }                         
                }

                // A non-zero count means at least one item had a rejected combination, and the
                // whole Add is refused even if other items were valid.
                if (count > 0)
                {
                    // Each rejected item has all its flags reset to false in the source list, so
                    // the user must re-enter it.
                    lstinvestments.ItemsSource = null;
                    foreach (InvestmentTypesSummary inv in invsummarymiddle)
                    {
                        foreach(InvestmentTypesSet item in vm.getitemss)
                        {
                            if(inv.investmentid == item.investmentid)
                            {
                                item.NewB = false;
                                item.RepairB = false;
                                item.inUse = false;
                            }
                        }
                    }

                    DisplayAlert("", "Please select Valid combinations", "Ok");

                    // ItemsSource is set to null before the same collection is assigned again, so
                    // the list view redraws the changed flags.
                    lstinvestments.ItemsSource = null;
                    lstinvestments.ItemsSource = vm.getitemss;

                    // OK stays disabled, so the summary page can't be reached after a rejected
                    // Add.
                    btnok.IsEnabled = false;

                    return;
                }
               

                // The summary list is bound and OK is enabled only when at least one valid row was
                // produced.
                if (invsummary.Count > 0)
                {

                    btnok.IsEnabled = true;
                    btnok.Opacity = 1.0;

                    InvSupSummary.ItemsSource = invsummary;
                }
                else
                {
                    DisplayAlert("", "No Item Available", "Ok");
                }
               
            }

            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

       
        private void Ava_Toggled(object sender, ToggledEventArgs e)
        {
          
               
        }       



        /// <summary>
        /// Builds an investment number as the trimmed prefix, then Common.UserId, then the counter
        /// from the config rows loaded for the current user. For example, prefix "INV ", user "U1"
        /// and counter 12 give "INVU112". For each row it also calls vm.updateNextInvestmentID with
        /// the name of the counter field. With several rows, the last one's number is returned.
        /// With no rows, the field keeps the value from an earlier call. If an exception is thrown,
        /// null is returned.
        /// </summary>
        public string GenerateNextInvestmentNO()
        {
            try
            {                
                string InventoryId = Common.UserId;
                lconf = confVM.getDetailsFromConfig(InventoryId);
                int cnt = lconf.Count;
                foreach (Config c in lconf)
                {
                    strNextInvestmentId = c.NextInvestmentNoPrefix.Trim() + Common.UserId + c.NextInvestmentNo.ToString();
                    vm.updateNextInvestmentID("NextInvestmentNo");
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            return strNextInvestmentId;
             
        }


        /// <summary>
        /// Replaces the three entry pages with the summary page and shows it; the callend check
        /// leads to the same steps either way.
        /// </summary>
        private void Btnok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (callend == DateTime.MinValue)
                {
                    this.Children.Remove(tbShoperQuestion);
                    this.Children.Remove(tbStickCnt);
                    this.Children.Remove(tbInvestments);

                    this.Children.Add(tbInvestmentsummary);
                    this.CurrentPage = tbInvestmentsummary;
                }
                else
                {
                    this.Children.Remove(tbShoperQuestion);
                    this.Children.Remove(tbStickCnt);
                    this.Children.Remove(tbInvestments);

                    this.Children.Add(tbInvestmentsummary);
                    this.CurrentPage = tbInvestmentsummary;
                }
               
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Builds invsummaryLast from invsummary and saves it. A new investment number is generated
        /// for each row saved, and any row that resolves to supplier 0 through the picker blocks
        /// the whole save.
        /// </summary>
        private void BtnSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                int repairzerocount = 0;
                invsummaryLast.Clear();
                string result;

                foreach (InvestmentTypesSummary its in invsummary)
                {

                    // Rows in progress are left out of the save; a row whose inProgress is null
                    // matches neither branch and is left out too.
                    if(its.inProgress == true)
                    {
                        continue;
                    }
                    else if(its.inProgress == false)
                    {
                        // This is the shape made for In Use only items in the Add handler; it is
                        // saved with supplier 0 and never counts as a missing supplier.
                        if (its.editableO == false && its.Available == "ava" && string.IsNullOrWhiteSpace(its.New) && string.IsNullOrWhiteSpace(its.Repair))
                        {
                            invsummaryLast.Add(new InvestmentTypesSummary
                            {
                                InvestmentSaveId = GenerateNextInvestmentNO(),
                                investmentid = its.investmentid,
                                investmentname = its.investmentname,
                                Available = its.Available,
                                New = its.New,
                                Repair = its.Repair,
                                finalSuppId = 0,
                                inProgress = its.inProgress
                            });
                        }
                        else
                        {
                            // For other rows, SupplierId holds the picker index, not a supplier
                            // id, so the real id is read from vm2.SupplierList at that position.
                            int selectedIndex = Convert.ToInt32(its.SupplierId);
                            int? id = vm2.SupplierList[selectedIndex].OriginalId;
                            // A supplier OriginalId of 0 means no supplier was chosen; it is
                            // counted here and checked after the loop.
                            if(id == 0)
                            {
                                repairzerocount++;
                            }

                            invsummaryLast.Add(new InvestmentTypesSummary
                            {
                                InvestmentSaveId = GenerateNextInvestmentNO(),
                                investmentid = its.investmentid,
                                investmentname = its.investmentname,
                                Available = its.Available,
                                New = its.New,
                                Repair = its.Repair,
                                finalSuppId = id,
                                inProgress = its.inProgress
                            });

                        }
                    }                  

                }
                    

                // The check runs after every row has been built, so GenerateNextInvestmentNO has
                // already run for each row by the time the save is refused.
                if(repairzerocount > 0)
                {
                    DisplayAlert("", "Please Select Supplier", "Ok");
                    return;
                }
                
                // The save result is compared as a string: "Success", "No Data", or any other
                // text, which is shown to the user as an error.
                result = vm.InvestmentsSave(invsummaryLast);
                if (result == "Success")
                {
                    // Common.stockSaved is set only on success; Common.chkInvUpdated picks between
                    // the completed and updated messages.
                    Common.stockSaved = true;
                    if (Common.chkInvUpdated == false)
                    {
                        DisplayAlert("", "Successfully Completed", "Ok");
                        Application.Current.MainPage = new CustomerMenu();
                    }
                    else
                    {
                        DisplayAlert("", "Successfully Updated", "Ok");

                        Application.Current.MainPage = new CustomerMenu();
                    }

                }
                else if (result == "No Data")
                {
                    DisplayAlert("", "No Data to Save", "Ok");
                    return;
                }
                else
                {
                    DisplayAlert("", result, "Ok");
                    return;
                }

                // The main page is replaced with the customer menu only after a successful save.
                Application.Current.MainPage = new CustomerMenu();
            }


            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Undoes the page swap made by OK. It first greys out and disables OK, so another valid
        /// Add is needed before the summary page can be reached again. The three entry pages are
        /// re-added in their original order, and the investments page is shown.
        /// </summary>
        private void BtnBack_Clicked(object sender, EventArgs e)
        {
            btnok.IsEnabled = false;
            btnok.Opacity = 0.3;
            this.Children.Remove(tbInvestmentsummary);

            this.Children.Add(tbShoperQuestion);
            this.Children.Add(tbStickCnt);
            this.Children.Add(tbInvestments);
            CurrentPage = tbInvestments;
        }

    }

}
