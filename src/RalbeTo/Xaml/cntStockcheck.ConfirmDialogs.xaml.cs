/*
 * Holds the confirmation prompts that let the stock check carousel move elsewhere. Each method
 * awaits a yes/no alert and does nothing if the user declines. The exit and stock-check methods
 * replace the whole application root page. The credit evaluation methods instead rewrite this
 * carousel's own children: they drop the current stock page, append the credit evaluation page and
 * select it. They also stamp a start time into the static Common state.
 */
namespace RalbeTo.Xaml
{
    public partial class cntStockcheck : global::Xamarin.Forms.CarouselPage
    {
        /// <summary>
        /// Being async void, callers cannot await this method and it returns at the first await, so
        /// the page switch happens later, after the user answers.
        /// </summary>
        private async void ConfirmExit()
        {
            // DisplayAlert resolves to true only for the accept button ("Yes"), so "No" or
            // dismissing the alert leaves the current page in place.
            if (await DisplayAlert("Situation & Stock Check", "Do you really want to exit?", "Yes", "No"))
            {
                // A fresh CustomerMenu becomes the application root, discarding this carousel and
                // any unsaved entries in it.
                global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.CustomerMenu();
            }
        }

        /// <summary>
        /// Used from the stock entry page; its body is the same as ConfirmStockEntryToCreditEval2.
        /// </summary>
        private async void ConfirmStockEntryToCreditEval1()
        {
            if (await DisplayAlert("", "Do you want to exit to Credit Evaluation without saving", "Ok", "Cancel"))
            {
                // The local time is recorded at the moment the user confirms, not when the credit
                // evaluation page first appears.
                global::RalbeTo.ViewModel.Common.creditEvalStartDateTime = global::System.DateTime.Now;
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Remove(cntStockentry);
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Add(cntCreditEval);
                // The page is added before it is selected, so the selected page is one of the
                // carousel's children and the removed stock entry page can no longer be swiped
                // back to.
                CurrentPage = cntCreditEval;
            }
        }

        /// <summary>
        /// Same steps as ConfirmStockEntryToCreditEval1, removing the stock entry page.
        /// </summary>
        private async void ConfirmStockEntryToCreditEval2()
        {
            if (await DisplayAlert("", "Do you want to exit to Credit Evaluation without saving", "Ok", "Cancel"))
            {
                global::RalbeTo.ViewModel.Common.creditEvalStartDateTime = global::System.DateTime.Now;
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Remove(cntStockentry);
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Add(cntCreditEval);
                CurrentPage = cntCreditEval;
            }
        }

        /// <summary>
        /// Mirrors the stock entry variants but removes the stock summary page before appending
        /// credit evaluation.
        /// </summary>
        private async void ConfirmStockSummaryToCreditEval1()
        {
            if (await DisplayAlert("", "Do you want to exit to Credit Evaluation without saving", "Ok", "Cancel"))
            {
                global::RalbeTo.ViewModel.Common.creditEvalStartDateTime = global::System.DateTime.Now;
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Remove(cntStocksummary);
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Add(cntCreditEval);
                CurrentPage = cntCreditEval;
            }
        }

        /// <summary>
        /// Same body as ConfirmStockSummaryToCreditEval1.
        /// </summary>
        private async void ConfirmStockSummaryToCreditEval2()
        {
            if (await DisplayAlert("", "Do you want to exit to Credit Evaluation without saving", "Ok", "Cancel"))
            {
                global::RalbeTo.ViewModel.Common.creditEvalStartDateTime = global::System.DateTime.Now;
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Remove(cntStocksummary);
                ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.ContentPage>)Children).Add(cntCreditEval);
                CurrentPage = cntCreditEval;
            }
        }

        /// <summary>
        /// The destination depends on Common.stockSaved, which this method reads but never changes.
        /// </summary>
        private async void ConfirmBackToStockCheck1()
        {
            if (await DisplayAlert("", "Do you want to exit to Stock Check without saving", "Ok", "Cancel"))
            {
                // When stock is already saved, the user goes to the customer menu rather than back
                // into stock check.
                if (global::RalbeTo.ViewModel.Common.stockSaved)
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.CustomerMenu();
                }
                else
                {
                    // Otherwise a new cntStockcheck instance becomes root, so the check restarts
                    // from its initial pages instead of this carousel's current state.
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.cntStockcheck();
                }
            }
        }

        /// <summary>
        /// Same logic as ConfirmBackToStockCheck1.
        /// </summary>
        private async void ConfirmBackToStockCheck2()
        {
            if (await DisplayAlert("", "Do you want to exit to Stock Check without saving", "Ok", "Cancel"))
            {
                if (global::RalbeTo.ViewModel.Common.stockSaved)
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.CustomerMenu();
                }
                else
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.cntStockcheck();
                }
            }
        }

        /// <summary>
        /// Same logic as ConfirmBackToStockCheck1.
        /// </summary>
        private async void ConfirmBackToStockCheck3()
        {
            if (await DisplayAlert("", "Do you want to exit to Stock Check without saving", "Ok", "Cancel"))
            {
                if (global::RalbeTo.ViewModel.Common.stockSaved)
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.CustomerMenu();
                }
                else
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.cntStockcheck();
                }
            }
        }

        /// <summary>
        /// Same logic as ConfirmBackToStockCheck1.
        /// </summary>
        private async void ConfirmBackToStockCheck4()
        {
            if (await DisplayAlert("", "Do you want to exit to Stock Check without saving", "Ok", "Cancel"))
            {
                if (global::RalbeTo.ViewModel.Common.stockSaved)
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.CustomerMenu();
                }
                else
                {
                    global::Xamarin.Forms.Application.Current.MainPage = new global::RalbeTo.Xaml.cntStockcheck();
                }
            }
        }
    }
}
