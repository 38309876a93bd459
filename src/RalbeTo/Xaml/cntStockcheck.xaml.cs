/*
 * Runs a customer visit's stock check and then its credit evaluation as steps inside one
 * CarouselPage. Each step has an entry page and a summary page, and the handlers add and remove
 * these pages from Children so that usually only the current step can be reached. Entered
 * quantities are copied into summary lists on the view models, and the forward buttons save those
 * lists and update the visit record. Progress and outcomes are shared through static flags on
 * Common. When today's visit status already has a call end time, the summaries can still be opened
 * and edited, but the forward (save) buttons are disabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xuni.Forms.Core;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntStockcheck : CarouselPage
    {
        /// <summary>
        /// Filled only by itemsetup: today's stock for every budget group id, appended in group
        /// order.
        /// </summary>
        public ObservableCollection<StockSet> getstocks = new ObservableCollection<StockSet>();
        int index;        
        bool backstatus;
        public bool txtfocus;
        /// <summary>
        /// Backs the stock entry and stock summary lists. BindItems replaces it, and a successful
        /// stock save sets it to null.
        /// </summary>
        StockCheckViewModel vm;
        /// <summary>
        /// Backs the credit evaluation list and its save. A successful credit save sets it to null.
        /// </summary>
        StockCheckViewModel vm2;
        /// <summary>
        /// Rebuilt by BindItemsCreditEvalSummary each time it reloads today's saved credit
        /// evaluation.
        /// </summary>
        StockCheckViewModel vm3;
        StockCheckViewModel vm4;
        CustomerVisitViewModel CustVisitVM;
        /// <summary>
        /// Taken from the last row of today's visit status. When there are no rows, both keep the
        /// DateTime default.
        /// </summary>
        DateTime callstart, callend;
        
        public cntStockcheck()
        {
            InitializeComponent();
            cmbItems.ItemTemplate = LoadDataTemplate();
            cmbItemsummary.ItemTemplate = CreateStockItemTemplate();

            vm = new StockCheckViewModel();
            vm2 = new StockCheckViewModel();
            vm3 = new StockCheckViewModel();
            vm4 = new StockCheckViewModel();


            // These change flags start cleared for each new page. The quantity and potential text
            // handlers raise them again.
            Common.isStockChanged = false;
            Common.isCreditChanged = false;

            CustVisitVM = new CustomerVisitViewModel();

            // An opacity of 0.3 is this page's dimmed look for an inactive button, and 1.0 is its
            // active look. Every handler sets the two values together.
            btnok.Opacity = 0.3;
            btnadd.Opacity = 0.3;
            btnaddCrediEval.Opacity = 0.3;
            btnokCrediEval.Opacity = 0.3;
            btneditCreditSummary.Opacity = 0.3;
            btnforwardCreditSummary.Opacity = 0.3;
            btnprev1.Opacity = 0.3;


            // Loads the stock items before any page is shown, so the entry list is filled when the
            // carousel opens.
            BindItems();

            // Removes the later pages so the carousel starts with only the stock entry page. The
            // button handlers add each of them back when its step is reached.
            this.Children.Remove(cntStocksummary);
            CurrentPage = cntStockentry;

            this.Children.Remove(cntCreditEval);
            CurrentPage = cntStockentry;

            this.Children.Remove(cntCreditSummary);
            CurrentPage = cntStockentry;



            CustVisitVM = new CustomerVisitViewModel();
            CustVisitVM.getTodayStatus(Common.intCustomerId);

            if (CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // Each row overwrites the times, so the last row returned is the one that counts.
                foreach (CustomerVisitStatus cust in CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = cust.CallStartDateTime.Value;
                    callend = cust.CallEndDateTime.Value;
                }
            }
            if (callstart != null)
            {
                // A callend still at the default midnight, 1 January 0001, means no end was
                // recorded. Any other value marks the call as ended and locks both summaries
                // against editing and saving.
                if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                {
                    Common.callEnded = true;

                    btnedit.IsEnabled = false;
                    btnedit.Opacity = 0.3;
                    btnforward.IsEnabled = false;
                    btnforward.Opacity = 0.3;

                    btneditCreditSummary.IsEnabled = false;
                    btneditCreditSummary.Opacity = 0.3;
                    btnforwardCreditSummary.IsEnabled = false;
                    btnforwardCreditSummary.Opacity = 0.3;


                }
            }
        }

        /// <summary>
        /// Returning true tells Xamarin.Forms the back press was handled, so the hardware back
        /// button does not leave this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
           
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {

                });
               
            }
            catch
            {

            }
            return true;
        }



        /// <summary>
        /// Needs getbudgetgroups and getbudgetgroupsid to run first so that vm.Bid is filled. It
        /// then queries today's stock once per group id and appends the results, without clearing
        /// getstocks first.
        /// </summary>
        public void itemsetup()
        {
            vm.getbudgetgroups();
            vm.getbudgetgroupsid();
            for (int i = 0; i < vm.Bid.Count(); i++)
            {
                ObservableCollection<StockSet> newitem = vm.getTodayStock(vm.Bid[i].Id);
                for (int j = 0; j < newitem.Count; j++)
                {
                    getstocks.Add(newitem[j]);
                }
            }
        }

        /// <summary>
        /// Swaps in a fresh view model before loading, so any quantities typed into the old list
        /// are dropped. The handlers below read vm, so they see this new instance.
        /// </summary>
        public void BindItems()
        {
            try
            {
                vm = new StockCheckViewModel();
                vm.getitemss.Clear();
                vm.getTodayStocks();

                if (vm.getitemss.Count > 0)
                {
                    cmbItems.ItemsSource = vm.getitemss;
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

        private void txtqty_unfocused(object sender, FocusEventArgs e)
        {
            btnadd.IsEnabled = true;
            btnadd.Opacity = 1.0;
        }

        private void txtqty_focused(object sender, FocusEventArgs e)
        {
            btnadd.IsEnabled = false;
            btnadd.Opacity = 0.3;
        }

        /// <summary>
        /// Validates the quantity Entry as the user types. Empty text sets Qty to -1, which
        /// btnadd_Click treats as "not entered." Digit-only text is accepted. Anything else is
        /// wiped.
        /// </summary>
        private void txtqty_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtqty = (Entry)sender;

            if (txtqty != null)
            {
                // Uses -1 rather than 0 so that an explicit 0 can still be counted as an entered
                // quantity.
                if (txtqty.Text == "")
                {
                    ((StockSets)((Entry)sender).BindingContext).Qty = -1;
                }
                if (txtqty.Text == "0")
                {
                    Common.isStockChanged = true;
                }

                // Rejects any character that is not a digit, including '-', '.' and spaces. For
                // example, "12a" is cleared. An empty string has no characters, so it passes this
                // check.
                char[] value = txtqty.Text.ToCharArray();
                bool istxt = true;

                for (int i = 0; i < value.Length; i++)
                {
                    if (!char.IsDigit(value[i]))
                    {
                        istxt = false;
                        break;
                    }

                }
                // Clearing the text raises TextChanged again with "", which then sets Qty to -1.
                if (istxt == false)
                {
                    txtqty.Text = "";
                    return;
                }


                if (txtqty.Text != "" && txtqty.Text != " " && txtqty.Text != null)
                {
                    int tt = 0;
                    // Digit-only text can still fail to parse when it is too large for an int, for
                    // example "99999999999". It is then cleared like invalid text.
                    if (!int.TryParse(txtqty.Text, out tt))
                    {
                        txtqty.Text = "";
                        return;

                    }
                    else
                    {
                        Common.isStockChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the saved stock summary for today into vm.getitemssummary, the same list that
        /// btnadd_Click rebuilds from the entry page.
        /// </summary>
        public void BindItemSummary()
        {
            try
            {
                vm.getitemssummary.Clear();
                vm.getTodayStocksummary();

                if (vm.getitemssummary.Count > 0)
                {
                    cmbItemsummary.ItemsSource = vm.getitemssummary;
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

        /// <summary>
        /// Builds the stock summary from the entry list and enables OK only when the summary has at
        /// least one row.
        /// </summary>
        private void btnadd_Click(object sender, EventArgs e)
        {
            try
            {
                int itemid = 0; string itemname = null; int volume = 1; ImageSource picture;
                double stockqty = 0; bool? returnqty = true;

                vm.getitemssummary.Clear();

                // The loop variables are reused for each item, and only the last item's values
                // remain after the loop.
                foreach (StockSets s in vm.getitemss)
                {
                    itemid = s.itemid;
                    itemname = s.itemname;
                    volume = s.volume;
                    picture = s.ItemPic;
                    stockqty = s.Qty;
                    returnqty = s.inUse;


                    // Because any Qty of 0 or more forces returnqty to true, the check below comes
                    // down to Qty >= 0, and the item's own inUse value has no effect. For example,
                    // Qty -1 is skipped, while Qty 0 and Qty 5 are both added with inUse true.
                    if (stockqty >= 0)
                        returnqty = true;



                    if (stockqty >= 0 && returnqty == true)
                        vm.getitemssummary.Add(new StockSetsummary { itemid = @itemid, itemname = @itemname, volume = @volume, ItemPic = @picture, Qty = @stockqty, inUse = true });
                }
                if (vm.getitemssummary.Count > 0)
                {
                    cmbItemsummary.ItemsSource = vm.getitemssummary;
                }
                else
                {
                    // Returning here leaves btnok in whatever state it had, so an empty summary
                    // can never enable OK.
                    DisplayAlert("", "No Item Available", "Ok");
                    return;
                }

                btnok.IsEnabled = true;
                btnok.Opacity = 1.0;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Replaces the entry page with the summary page. Edit is always enabled, but forward
        /// (save) is enabled only while the call has no recorded end.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
            try
            {
                if (callstart != null)
                {

                    if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                    {
                        btnedit.IsEnabled = true;
                        btnedit.Opacity = 1.0;

                        btnforward.IsEnabled = false;
                        btnforward.Opacity = 0.3;
                        // btnnext2 is enabled only in the ended-call branch.
                        btnnext2.IsEnabled = true;
                        btnnext2.Opacity = 1.0;


                        // Removing the entry page before adding the summary keeps exactly one
                        // stock page in the carousel, so the user cannot swipe back to unconfirmed
                        // entry data.
                        this.Children.Remove(cntStockentry);
                        this.Children.Add(cntStocksummary);
                        CurrentPage = cntStocksummary;

                    }
                    else
                    {
                        btnedit.IsEnabled = true;
                        btnedit.Opacity = 1.0;
                        btnforward.IsEnabled = true;
                        btnforward.Opacity = 1.0;

                        this.Children.Remove(cntStockentry);
                        this.Children.Add(cntStocksummary);
                        CurrentPage = cntStocksummary;
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Returns to the entry page and disables OK again. After any edit, Add must be pressed to
        /// rebuild the summary before it can be confirmed.
        /// </summary>
        private void btnedit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Children.Remove(cntStocksummary);
                this.Children.Add(cntStockentry);

                CurrentPage = cntStockentry;

                btnok.Opacity = 0.3;
                btnok.IsEnabled = false;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Saves the summary rows built by btnadd_Click. On success, it moves the carousel on to
        /// the credit evaluation step.
        /// </summary>
        private void btnforward_Click(object sender, EventArgs e)
        {


            try
            {
                // backstatus is raised while the save runs and cleared on every path that does not
                // throw.
                backstatus = true;

                // The start and end times are both set to the same moment, just before saving.
                Common.stockCheckStartDateTime = DateTime.Now;
                Common.stockCheckEndDateTime = DateTime.Now;

                string statuscheck = vm.StockSave(vm.getitemssummary);

                // The outcome is read from the exact text that StockSave returns. Any text other
                // than the two known results is shown to the user as an error.
                if (statuscheck == "Successfully Saved")
                {
                    backstatus = false;

                    Common.stockSaved = true;

                    // flgunplanned picks which visit record gets updated. Both updates happen only
                    // when Common.isStockcheckSaved is true.
                    if (Common.isStockcheckSaved == true && Common.flgunplanned == false)
                    {
                        vm.updateVisitDetailAfterStockCheck();
                    }

                    if (Common.isStockcheckSaved == true && Common.flgunplanned == true)
                    {
                        vm.updateUnplannedVisitDetailAfterStockCheck();

                    }

                    // chkUpdated only changes the wording of the alert. Both branches then move on
                    // to the same credit evaluation step.
                    if (Common.chkUpdated == false)
                    {
                        DisplayAlert("", "Successfully Completed", "Ok");
                        Common.IsCustomerVisited = true;

                        // vm is set to null before the page changes, so the stock handlers must
                        // not run again on this page instance after a successful save.
                        vm = null;
                        BindItemsCreditEval();
                        // The credit evaluation page is added before the two stock pages are
                        // removed, so the carousel always keeps at least one child.
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                        this.Children.Remove(cntStockentry);
                        CurrentPage = cntStockentry;

                        this.Children.Remove(cntStocksummary);
                        CurrentPage = cntStocksummary;

                    }
                    else
                    {
                        DisplayAlert("", "Successfully Updated", "Ok");
                        Common.IsCustomerVisited = true;

                        vm = null;
                        BindItemsCreditEval();
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                        this.Children.Remove(cntStockentry);
                        CurrentPage = cntStockentry;

                        this.Children.Remove(cntStocksummary);
                        CurrentPage = cntStocksummary;
                    }
                }
                else if (statuscheck == "No Data")
                {
                    DisplayAlert("", "No Data to Save", "Ok");
                }
                else
                {
                    DisplayAlert("", statuscheck, "Ok");
                }
                backstatus = false;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }

        }

        /// <summary>
        /// Checking an item enables Add and sets txtfocus. Unchecking only clears txtfocus and
        /// leaves Add as it was.
        /// </summary>
        private void inUseitem_Checked(object sender, EventArgs e)
        {
            txtfocus = false;
            var tt = (XuniCheckBox)sender;

            if (tt.IsChecked == true)
            {
                btnadd.IsEnabled = true;
                btnadd.Opacity = 1.0;
                txtfocus = true;
            }
            else
            {
                txtfocus = false;
            }
        }

        /// <summary>
        /// Builds the credit evaluation list from vm2.listCurrentSale and enables credit OK only
        /// when the list is not empty.
        /// </summary>
        private void btnaddCrediEval_Click(object sender, EventArgs e)
        {
            try
            {
                int itemid = 0; string itemname = null; int volume = 1; ImageSource picture;
                double potencialqty = 0; bool? returnqty = true; double avgqty = 0;

                vm2.getCredititems.Clear();

                foreach (CurrentSale s in vm2.listCurrentSale)
                {
                    itemid = s.itemId;
                    itemname = s.itemName;
                    volume = s.volume;
                    picture = s.ItemPic;
                    potencialqty = s.potentialQty;
                    returnqty = s.inUse;
                    avgqty = s.avgQty;


                    // An item is kept when its potential quantity is above 0 or when it is already
                    // in use. For example, potential 0 and inUse false is skipped, potential 0 and
                    // inUse true is kept, and potential 3 is kept. Every kept row is stored with
                    // inUse true.
                    if (potencialqty > 0)
                        returnqty = true;

                    if (potencialqty > 0 || returnqty == true)
                        vm2.getCredititems.Add(new CreditEval { itemId = @itemid, itemname = @itemname, volume = @volume, ItemPic = @picture, potentialQty = @potencialqty, currentQty = avgqty, inUse = true });
                }

                if (vm2.getCredititems.Count > 0)
                {
                    // Shows the list in cmbCreditEvalSummary, the same control that
                    // BindItemsCreditEvalSummary fills from vm3.
                    cmbCreditEvalSummary.ItemsSource = vm2.getCredititems;
                }
                else
                {
                    DisplayAlert("", "No Item Available", "Ok");
                    return;
                }

                btnokCrediEval.IsEnabled = true;
                btnokCrediEval.Opacity = 1.0;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Works like btnok_Click for the credit step. It replaces the entry page with the summary
        /// page, enables Edit and btnprev1, and enables forward only while the call has no recorded
        /// end.
        /// </summary>
        private void btnokCrediEval_Click(object sender, EventArgs e)
        {
            try
            {
                if (callstart != null)
                {
                    if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                    {
                        btneditCreditSummary.IsEnabled = true;
                        btneditCreditSummary.Opacity = 1.0;
                        btnprev1.IsEnabled = true;
                        btnprev1.Opacity = 1.0;

                        btnforwardCreditSummary.IsEnabled = false;
                        btnforwardCreditSummary.Opacity = 0.3;


                        this.Children.Remove(cntCreditEval);
                        this.Children.Add(cntCreditSummary);
                        CurrentPage = cntCreditSummary;

                    }
                    else
                    {
                        btneditCreditSummary.IsEnabled = true;
                        btneditCreditSummary.Opacity = 1.0;
                        btnprev1.IsEnabled = true;
                        btnprev1.Opacity = 1.0;
                        btnforwardCreditSummary.IsEnabled = true;
                        btnforwardCreditSummary.Opacity = 1.0;

                        this.Children.Remove(cntCreditEval);
                        this.Children.Add(cntCreditSummary);
                        CurrentPage = cntCreditSummary;
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Loads today's saved credit evaluation into a fresh vm3. This list is separate from vm2,
        /// which is the list that btnforwardCrediSummary_Click saves.
        /// </summary>
        public void BindItemsCreditEvalSummary()
        {
            try
            {
                vm3 = new StockCheckViewModel();
                vm3.getCredititems.Clear();
                vm3.getTodayCreditEval();

                if (vm3.getCredititems.Count > 0)
                {
                    cmbCreditEvalSummary.ItemsSource = vm3.getCredititems;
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

        /// <summary>
        /// Swaps back to the credit entry page and disables credit OK, so Add must be pressed again
        /// to rebuild the list first.
        /// </summary>
        private void btneditCreditSummary_Click(object sender, EventArgs e)
        {
            try
            {
                this.Children.Remove(cntCreditSummary);
                this.Children.Add(cntCreditEval);

                CurrentPage = cntCreditEval;

                btnokCrediEval.Opacity = 0.3;
                btnokCrediEval.IsEnabled = false;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Saves vm2.getCredititems. On success, it replaces the application's main page with
        /// CustomerMenu, which ends this whole carousel.
        /// </summary>
        private void btnforwardCrediSummary_Click(object sender, EventArgs e)
        {
            try
            {
                Common.creditEvalStartDateTime = DateTime.Now;
                Common.creditEvalEndDateTime = DateTime.Now;

                // As in the stock step, the exact text returned decides the outcome. "No Data" and
                // any unknown text keep the user on the summary page.
                string statuscheck = vm2.CreditEvalSave(vm2.getCredititems);

                if (statuscheck == "Successfully Saved")
                {
                    backstatus = false;

                    Common.creditSaved = true;

                    // Same rule as for stock: the planned or unplanned visit record is updated
                    // only when Common.isCreditEvalSaved is true.
                    if (Common.isCreditEvalSaved == true && Common.flgunplanned == false)
                    {
                        vm2.updateVisitDetailAfterCreditEval();
                    }

                    if (Common.isCreditEvalSaved == true && Common.flgunplanned == true)
                    {
                        vm2.updateUnplannedVisitDetailAfterCreditEval();
                    }
                    if (Common.chkUpdated == false)
                    {
                        DisplayAlert("", "Successfully Completed", "Ok");
                        Common.IsCustomerVisited = true;

                        vm2 = null;
                    }

                    else
                    {
                        DisplayAlert("", "Successfully Updated", "Ok");
                        Common.IsCustomerVisited = true;

                        vm2 = null;
                    }

                    // Setting MainPage replaces the whole navigation root rather than pushing a
                    // page on top.
                    Application.Current.MainPage = new CustomerMenu();


                }
                else if (statuscheck == "No Data")
                {
                    DisplayAlert("", "No Data to Save", "Ok");
                }
                else
                {
                    DisplayAlert("", statuscheck, "Ok");
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        private void txtpotencial_unfocused(object sender, FocusEventArgs e)
        {
            btnaddCrediEval.IsEnabled = true;
            btnaddCrediEval.Opacity = 1.0;
        }

        /// <summary>
        /// Add is disabled while the potential quantity is being edited, and txtpotencial_unfocused
        /// enables it again. A shown "0" is cleared so the user types over a blank field.
        /// </summary>
        private void txtpotencial_focused(object sender, FocusEventArgs e)
        {
            var txtpotencial = (Entry)sender;
            btnaddCrediEval.IsEnabled = false;
            btnaddCrediEval.Opacity = 0.3;

            if (txtpotencial.Text == "0")
            {
                txtpotencial.Text = "";
            }




        }

        /// <summary>
        /// Validates the potential quantity as a float, keeps the bound CurrentSale at 0 for blank
        /// or zero input, and limits the text to three decimal places.
        /// </summary>
        private void txtpotencial_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtpotencial = (Entry)sender;

            if (txtpotencial.Text != null)
            {
                // Blank, a single space, or "0" all reset potentialQty to 0 and mark the credit
                // data as unchanged.
                if (txtpotencial.Text == " " || txtpotencial.Text == "" || txtpotencial.Text == "0")
                {
                    ((CurrentSale)((Entry)sender).BindingContext).potentialQty = 0;
                    Common.isCreditChanged = false;
                }
                else if (txtpotencial.Text != "0")
                {
                    float temp = 0;
                    // Text that does not parse as a float is cleared. That clearing raises this
                    // handler again with "", which resets potentialQty to 0.
                    if (!float.TryParse(txtpotencial.Text, out temp))
                    { 
                        Common.isCreditChanged = false;
                        txtpotencial.Text = "";
                    }
                    else
                    {
                        Common.isCreditChanged = true;
                    }
                }


            }


            string val = txtpotencial.Text;
            if (val.Contains("."))
            {
                string valAfter = val.Substring(val.IndexOf(".") + 1);

                // With more than four digits after the point, the whole entry is discarded. For
                // example, "1.23456" becomes "".
                if (valAfter.Length > 4)
                {
                    txtpotencial.Unfocus();
                    txtpotencial.Text = "";
                }
                else if (valAfter.Length > 3)
                {

                    // With exactly four decimals, editing ends and the text is cut back to three.
                    // temp22 counts the decimal point, and temp11 counts the digits after it.
                    txtpotencial.Unfocus();
                    char[] data2 = txtpotencial.Text.ToCharArray();
                    for (int i = 0; i < data2.Length; i++)
                    {
                        // Trace for "1.2345": '.' at index 1 sets temp22 to 1. Indexes 2, 3 and 4
                        // raise temp11 to 3. At index 5, temp11 is above 2, so Remove(5) leaves
                        // "1.234".
                        if (temp11 > 2)
                        {
                            txtpotencial.Text = txtpotencial.Text.Remove(i);
                        }
                        else if (temp22 > 0)
                        {
                            temp11++;
                        }
                        else if (data2[i] == '.')
                        {
                            temp22++;
                        }
                    }
                }
            }
            // The counters are reset after every call, so the next keystroke starts counting from
            // zero.
            temp22 = 0;
            temp11 = 0;



        }

        /// <summary>
        /// Counters used only by the decimal trimming loop in txtpotencial_TextChanged. They are
        /// zero outside that handler.
        /// </summary>
        int temp22, temp11;

        private void inUseevsum_Checked(object sender, EventArgs e)
        {

        }
    }
}
