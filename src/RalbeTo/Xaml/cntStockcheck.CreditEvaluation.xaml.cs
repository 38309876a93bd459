/*
 * Handles the credit-evaluation step of a carousel-based stock check: moving forward from the
 * stock entry or stock summary page to the credit evaluation page, moving back out, and small
 * input fixes. Both forward handlers first refill the credit-evaluation picker through
 * BindItemsCreditEval. They then read shared static flags on Common (callEnded, isStockChanged) to
 * decide whether to ask before swapping carousel children and stamping creditEvalStartDateTime.
 * The backward handlers read callEnded, isCreditChanged and stockSaved to replace the
 * application's main page with either CustomerMenu or a fresh cntStockcheck. The checkbox handler
 * sets the txtfocus field shared with the rest of this partial class.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.Model;
using RalbeTo.ViewModel;
using RalbeTo;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace RalbeTo.Xaml
{
    public partial class cntStockcheck : CarouselPage
    {
        /// <summary>
        /// Resets txtfocus to false first, so it ends true only while the box is checked. Checking
        /// also enables the add button at full opacity. Unchecking does not disable the button or
        /// lower its opacity; only txtfocus goes back to false.
        /// </summary>
        private void inUseitemcreval_Checked(object sender, EventArgs e)
        {
            txtfocus = false;
            // The sender is cast directly to XuniCheckBox, so wiring this handler to any other
            // control type throws InvalidCastException before any state changes.
            if (((Xuni.Forms.Core.XuniCheckBox)sender).IsChecked)
            {
                btnaddCrediEval.IsEnabled = true;
                btnaddCrediEval.Opacity = 1;
                txtfocus = true;
            }
            else
            {
                txtfocus = false;
            }


        }

        /// <summary>
        /// Moves from the stock entry page to the credit evaluation page. The outcome depends only
        /// on callEnded and isStockChanged: when the call is still open and stock changed, the user
        /// must confirm first; otherwise the swap happens at once. Both arms of the stockSaved test
        /// run the same steps.
        /// </summary>
        private void btnnext_Click(object sender, EventArgs e)
        {
            // Runs before any decision, so the picker is rebuilt and the "No Item Available" alert
            // can appear even when the user later answers No to the prompt.
            BindItemsCreditEval();
            if (!Common.stockSaved)
            {
                if (!Common.callEnded)
                {
                    if (Common.isStockChanged)
                    {
                        // The prompt is queued on the main thread and awaited inside the lambda,
                        // so this handler returns before the user answers; the page swap happens
                        // later and only on Yes.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes of previous visit will be cleared, Do you want to continue..? ", "Yes", "No");

                            if (result2)
                            {
                                // The start time is stamped only when the swap really happens, so
                                // answering No leaves any earlier value of creditEvalStartDateTime
                                // untouched.
                                Common.creditEvalStartDateTime = DateTime.Now;
                                // Removing the stock entry page before adding the credit page
                                // keeps the carousel from showing both. Setting CurrentPage is
                                // what actually shows the newly appended child.
                                this.Children.Remove(cntStockentry);
                                this.Children.Add(cntCreditEval);
                                CurrentPage = cntCreditEval;
                            }

                        });


                    }
                    else
                    {
                        // Any exception while swapping pages is swallowed, which leaves the
                        // carousel on whatever child it reached before the failure.
                        try
                        {
                            Common.creditEvalStartDateTime = DateTime.Now;

                            this.Children.Remove(cntStockentry);
                            this.Children.Add(cntCreditEval);
                            CurrentPage = cntCreditEval;

                        }


                        catch (Exception ae)
                        {

                        }
                    }

                }
                else
                {
                    // Once the call has ended no prompt is shown, whether or not isStockChanged is
                    // set.
                    try
                    {
                        Common.creditEvalStartDateTime = DateTime.Now;

                        this.Children.Remove(cntStockentry);
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                    }


                    catch (Exception ae)
                    {

                    }
                }
            }


            else
            {
                // This stockSaved branch repeats the unsaved branch step for step: prompt only
                // when the call is open and stock changed.
                if (!Common.callEnded)
                {
                    if (Common.isStockChanged)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes of previous visit will be cleared, Do you want to continue..? ", "Yes", "No");

                            if (result2)
                            {
                                Common.creditEvalStartDateTime = DateTime.Now;
                                this.Children.Remove(cntStockentry);
                                this.Children.Add(cntCreditEval);
                                CurrentPage = cntCreditEval;
                            }

                        });


                    }
                    else
                    {
                        try
                        {
                            Common.creditEvalStartDateTime = DateTime.Now;

                            this.Children.Remove(cntStockentry);
                            this.Children.Add(cntCreditEval);
                            CurrentPage = cntCreditEval;

                        }


                        catch (Exception ae)
                        {

                        }
                    }

                }
                else
                {
                    try
                    {
                        Common.creditEvalStartDateTime = DateTime.Now;

                        this.Children.Remove(cntStockentry);
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                    }


                    catch (Exception ae)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Builds a new StockCheckViewModel on every call and stores it in vm2, replacing the
        /// earlier one. The picker's ItemsSource points at that instance's listCurrentSale. When
        /// getCurrentSale yields no rows, ItemsSource is left as it was, so an older list can stay
        /// on screen. Any exception is reported through an alert showing its message instead of
        /// propagating to the button handlers.
        /// </summary>
        public void BindItemsCreditEval()
        {
            try
            {
                vm2 = new RalbeTo.ViewModel.StockCheckViewModel();
                // Clearing before the fetch guarantees the list holds only what getCurrentSale
                // adds on this call, whatever the constructor may already have put in it.
                vm2.listCurrentSale.Clear();
                vm2.getCurrentSale();

                if (vm2.listCurrentSale.Count > 0)
                {
                    // The picker is bound to the live list object, so later changes to
                    // vm2.listCurrentSale are the data the picker reads.
                    cmbCreditEval.ItemsSource = vm2.listCurrentSale;

                }
                else
                {
                    // DisplayAlert returns a task that is not awaited. The method returns at once
                    // and the caller goes on to navigate while the alert is still open.
                    DisplayAlert("", "No Item Available", "Ok");
                }

            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Same decision table as btnnext_Click, but the page removed from the carousel is the
        /// stock summary instead of the stock entry page. The credit evaluation page is appended
        /// and shown in its place.
        /// </summary>
        private void btnnext2_Click(object sender, EventArgs e)
        {
            BindItemsCreditEval();
            if (!Common.stockSaved)
            {
                if (!Common.callEnded)
                {
                    if (Common.isStockChanged)
                    {
                        // As in the entry-page handler, the swap and the start-time stamp wait for
                        // a Yes from the queued prompt; the handler itself has already returned.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes of previous visit will be cleared, Do you want to continue..? ", "Yes", "No");

                            if (result2)
                            {
                                Common.creditEvalStartDateTime = DateTime.Now;
                                // Removing the summary page before appending the credit page
                                // leaves a single one of them among the children, and CurrentPage
                                // brings the credit page into view.
                                this.Children.Remove(cntStocksummary);
                                this.Children.Add(cntCreditEval);
                                CurrentPage = cntCreditEval;
                            }

                        });


                    }
                    else
                    {
                        // Without a change to confirm, the swap runs immediately. Any exception is
                        // ignored, so a failed removal or add leaves the carousel mid-change.
                        try
                        {
                            Common.creditEvalStartDateTime = DateTime.Now;

                            this.Children.Remove(cntStocksummary);
                            this.Children.Add(cntCreditEval);
                            CurrentPage = cntCreditEval;

                        }


                        catch (Exception ae)
                        {

                        }
                    }

                }
                else
                {
                    // After the call ends, navigation to credit evaluation never asks, even if
                    // isStockChanged is true.
                    try
                    {
                        Common.creditEvalStartDateTime = DateTime.Now;

                        this.Children.Remove(cntStocksummary);
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                    }


                    catch (Exception ae)
                    {

                    }
                }
            }


            else
            {
                // The stockSaved arm matches the unsaved one exactly, so saving stock does not
                // skip the confirmation.
                if (!Common.callEnded)
                {
                    if (Common.isStockChanged)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes of previous visit will be cleared, Do you want to continue..? ", "Yes", "No");

                            if (result2)
                            {
                                Common.creditEvalStartDateTime = DateTime.Now;
                                this.Children.Remove(cntStocksummary);
                                this.Children.Add(cntCreditEval);
                                CurrentPage = cntCreditEval;
                            }

                        });


                    }
                    else
                    {
                        try
                        {
                            Common.creditEvalStartDateTime = DateTime.Now;

                            this.Children.Remove(cntStocksummary);
                            this.Children.Add(cntCreditEval);
                            CurrentPage = cntCreditEval;

                        }


                        catch (Exception ae)
                        {

                        }
                    }

                }
                else
                {
                    try
                    {
                        Common.creditEvalStartDateTime = DateTime.Now;

                        this.Children.Remove(cntStocksummary);
                        this.Children.Add(cntCreditEval);
                        CurrentPage = cntCreditEval;

                    }


                    catch (Exception ae)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Leaves credit evaluation by replacing Application.Current.MainPage rather than moving
        /// within the carousel, so a new cntStockcheck starts from its initial pages. If the call
        /// has ended, the target is always a new cntStockcheck. Otherwise, after a confirmation
        /// when isCreditChanged is set, stockSaved chooses between CustomerMenu and a new
        /// cntStockcheck. Both arms of the creditSaved test behave the same.
        /// </summary>
        private void btnprev_Click(object sender, EventArgs e)
        {
            if (!Common.creditSaved)
            {
                if (!Common.callEnded)
                {
                    if (Common.isCreditChanged)
                    {
                        // The confirmation is queued on the main thread. On No nothing happens and
                        // the user stays on the current page.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes provided in the previous screen will not be saved..! Do you want to continue..", "Yes", "No");

                            if (result2)
                            {
                                try
                                {
                                    // Example: with the call still open, credit unchanged and
                                    // stockSaved true, the user lands on CustomerMenu; with
                                    // stockSaved false the stock check restarts in a new
                                    // cntStockcheck.
                                    if (Common.stockSaved)
                                        Application.Current.MainPage = new CustomerMenu();

                                    else
                                        Application.Current.MainPage = new cntStockcheck();
                                }
                                catch (Exception bv)
                                {

                                }
                            }

                        });
                    }
                    else
                    {
                        // With no credit changes there is nothing to warn about, so the same
                        // stockSaved choice is made at once. Construction errors are swallowed and
                        // the current page stays.
                        try
                        {
                            if (Common.stockSaved)
                                Application.Current.MainPage = new CustomerMenu();

                            else
                                Application.Current.MainPage = new cntStockcheck();
                        }
                        catch (Exception cd)
                        {

                        }
                    }
                }
                else
                {
                    // An ended call ignores both isCreditChanged and stockSaved and always
                    // rebuilds the stock check page.
                    try
                    {
                        Application.Current.MainPage = new cntStockcheck();
                    }
                    catch (Exception cd)
                    {

                    }
                }
            }
            else
            {
                // When creditSaved is true the flow is identical to the unsaved case above.
                if (!Common.callEnded)
                {
                    if (Common.isCreditChanged)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes provided in the previous screen will not be saved..! Do you want to continue..", "Yes", "No");

                            if (result2)
                            {
                                try
                                {
                                    if (Common.stockSaved)
                                        Application.Current.MainPage = new CustomerMenu();

                                    else
                                        Application.Current.MainPage = new cntStockcheck();
                                }
                                catch (Exception bv)
                                {

                                }
                            }

                        });
                    }
                    else
                    {
                        try
                        {
                            if (Common.stockSaved)
                                Application.Current.MainPage = new CustomerMenu();

                            else
                                Application.Current.MainPage = new cntStockcheck();
                        }
                        catch (Exception cd)
                        {

                        }
                    }
                }
                else
                {
                    try
                    {
                        Application.Current.MainPage = new cntStockcheck();
                    }
                    catch (Exception cd)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Performs the same navigation as btnprev_Click, step for step. A change to the
        /// back-navigation rules therefore has to be made in both handlers to keep them consistent.
        /// </summary>
        private void btnprev1_Click(object sender, EventArgs e)
        {
            if (!Common.creditSaved)
            {
                if (!Common.callEnded)
                {
                    if (Common.isCreditChanged)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes provided in the previous screen will not be saved..! Do you want to continue..", "Yes", "No");

                            if (result2)
                            {
                                try
                                {
                                    // Replacing MainPage discards this carousel instance along
                                    // with its children and any picker binding made by
                                    // BindItemsCreditEval.
                                    if (Common.stockSaved)
                                        Application.Current.MainPage = new CustomerMenu();


                                    else
                                        Application.Current.MainPage = new cntStockcheck();

                                }
                                catch (Exception bv)
                                {

                                }
                            }

                        });
                    }
                    else
                    {
                        try
                        {
                            if (Common.stockSaved)
                                Application.Current.MainPage = new CustomerMenu();


                            else
                                Application.Current.MainPage = new cntStockcheck();

                        }
                        catch (Exception cd)
                        {

                        }
                    }
                }
                else
                {
                    try
                    {
                        // After the call ends the prompt is skipped and a fresh stock check page
                        // always replaces the main page.
                        Application.Current.MainPage = new cntStockcheck();
                    }
                    catch (Exception cd)
                    {

                    }
                }
            }
            else
            {
                if (!Common.callEnded)
                {
                    if (Common.isCreditChanged)
                    {
                        // Same deferred confirmation as the other branches. The main page changes
                        // only after the user answers Yes.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var result2 = await (Application.Current as App).ShowMessage(RalbeTo.ViewModel.AlertTypes.Alert, "Warning", "The changes provided in the previous screen will not be saved..! Do you want to continue..", "Yes", "No");

                            if (result2)
                            {
                                try
                                {
                                    if (Common.stockSaved)
                                        Application.Current.MainPage = new CustomerMenu();


                                    else
                                        Application.Current.MainPage = new cntStockcheck();

                                }
                                catch (Exception bv)
                                {

                                }
                            }

                        });
                    }
                    else
                    {
                        try
                        {
                            // Example: with the call open, no credit change and stockSaved false,
                            // the app opens a new cntStockcheck instead of CustomerMenu.
                            if (Common.stockSaved)
                                Application.Current.MainPage = new CustomerMenu();


                            else
                                Application.Current.MainPage = new cntStockcheck();

                        }
                        catch (Exception cd)
                        {

                        }
                    }
                }
                else
                {
                    try
                    {
                        Application.Current.MainPage = new cntStockcheck();
                    }
                    catch (Exception cd)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// When the entry's Completed event fires, an empty text or a single space becomes "0", so
        /// later code reading this field sees a number. Null text, two or more spaces, or any other
        /// text are left as typed. For example, " " becomes "0" while "  " is kept. The sender is
        /// cast directly to Entry, so another control type throws.
        /// </summary>
        private void txtpotencial_Completed(object sender, EventArgs e)
        {
            Entry vm = (Entry)sender;

            if (vm.Text == "" || vm.Text == " ")
            {
                vm.Text = (0).ToString();

            }

        }
    }
}
