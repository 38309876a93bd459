using System;
using Xamarin.Forms;
using System.Collections.Generic;
using Siaqodb;
using RalbeTo.Model;
using RalbeTo.ViewModel;
using Xamarin.Forms.Xaml;
using System.Linq;
using Xamarin.Forms.DataGrid;
using Xuni.Forms.Core;
using RalbeTo.Helper;
using Xamarin.Forms.Internals;
using Xuni.Forms.Input;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tbDataCollectionView : CarouselPage
    {
        #region Constructors
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The casts assume MainPage is a NavigationPage.
            if (Common.NewCustomer == true)
            {
               ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#ec1c24");

                // Set the title color of the navigation bar
                ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
            }
            App.CheckLs();

            // Runs on every appearance, so these views are hidden again each time the page returns
            // to view.
            pvtCanvassBy.IsVisible = false;
            pvtCommOpportunities.IsVisible = false;
            pvtCustomerContact.IsVisible = false;
            pvtSmokingSolution.IsVisible = false;
            pvtOtherThanBat.IsVisible = false;
            pvtOutletClassification.IsVisible = false;
            pvCompVA.IsVisible = false;
            pvtVolumnAssessment.IsVisible = false;
            pvtAuthorityAssessment.IsVisible = false;
            pvtOtherprodSold.IsVisible = false;
            pvtLanguage.IsVisible = false;
            pvtMerchandsing.IsVisible = false;
            cntStocksummary.IsVisible = false;
            pvtCustomerContact.IsVisible = false;
            pvtProfileDetail.IsVisible = false;
        }
        #endregion Constructors
        protected override  bool OnBackButtonPressed()
        {
            OnBackButtonPressedAsync();
            // Returning true consumes the hardware back press, so the page is never popped
            // directly. Navigation happens only if the user confirms in the dialog.
            return true;           
        }
        async void OnBackButtonPressedAsync()
        {
            if (Common.NewCustomer == false)
            {
                if (await DisplayAlert("Validation & Value Addition", "Do you really want to exit?", "Yes", "No"))
                {
                    // The flag is checked again after the await, so confirming does nothing if it
                    // changed while the dialog was open.
                    if (!Common.NewCustomer)
                    {
                        GC.Collect();
                        Application.Current.MainPage = new CustomerMenu();
                    }


                }
            }
            else if(Common.NewCustomer == true)
            {
                if (await DisplayAlert("New Outlet", "Do you really want to exit?", "Yes", "No"))
                {
                    if (Common.NewCustomer)
                    {
                        GC.Collect();
                        var masterDetailsPage = new MenuPage();
                        List<ContentPage> pages = masterDetailsPage.Children.ToList();
                        Application.Current.MainPage = masterDetailsPage;
                        // Opens the menu on its second child page. This throws if MenuPage has
                        // fewer than two children.
                        masterDetailsPage.CurrentPage = pages[1];

                    }
                }
            }
        }
        public tbDataCollectionView()
        {

            InitializeComponent();

        }
    }
}
