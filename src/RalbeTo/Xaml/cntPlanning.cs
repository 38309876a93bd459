/*
 * Shows customers in a list sorted by their sequence value, loaded once when the page is built.
 * The back button stops location tracking and then asks whether to exit: yes makes a customer menu
 * the app's main page, and no replaces this page with a new copy that reloads the list.
 */
using System;
using System.Linq;
using RalbeTo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.ViewModel;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class cntPlanning : ContentPage
	{
        LoginViewModel LoginVM;
        ConfigViewModel configVM;
       

        public cntPlanning()
		{
            InitializeComponent();
            // This must follow InitializeComponent, which creates the listViewPOT control that
            // BindPOT fills.
            BindPOT();
        }

        protected override bool OnBackButtonPressed()
        {

            try
            {
                // Errors from stopping location are ignored so that the exit prompt still appears.
                RalbeTo.ViewModel.Common.loc.StopMyLocation();
            }
            catch (Exception)
            {
            }

            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                   
                    if (await this.DisplayAlert("Planning", "Exit?", "Yes", "No"))
                    {
                        Application.Current.MainPage = new CustomerMenu();
                    }
                    else
                    {
                        Application.Current.MainPage = new cntPlanning();
                    }

   
                }


                        );
            }
            catch
            {

            }
            // Returning true consumes the back press, so the page changes only through the
            // dialog's answer.
            return true;
        }

        private void BindPOT()
        {
            try
            {
                Color green = Color.FromHex("#008000");
                Color BLUE = Color.FromHex("#0000ff");
                LoginVM = new LoginViewModel();
                LoginVM.GetCustomers();
                if (LoginVM.OBPCustomer.Count > 0)
                {
                    foreach (var a in LoginVM.OBPCustomer)
                    {
                        // The list is bound only if at least one customer's id is not "0". The
                        // bound list is the whole collection sorted by sequence, not just those
                        // customers.
                        if (a.CustomerId != "0")
                        {
                            listViewPOT.ItemsSource = LoginVM.OBPCustomer.OrderBy(p => p.sequence);
                        }
                    }

                }
           
            
            }
            catch (Exception ex)
            {
                // Any error while loading customers is shown as its full exception text in an
                // alert.
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
    }
}
