/*
 * Replaces the back button on this carousel page with a yes/no prompt whose title depends on
 * Common.NewCustomer. On Yes, the app's root page becomes CustomerMenu when the flag is false, or
 * a new MenuPage opened at its second child when true.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using RalbeTo.Model;
using RalbeTo.ViewModel;
using Xamarin.Forms.Xaml;
using System.Linq;
using Xuni.Forms.Core;
using Xamarin.Forms.Internals;
using Xuni.Forms.Input;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {
        protected override  bool OnBackButtonPressed()
        {
            // Not awaited, so the prompt shows after this returns; true blocks the default back
            // navigation.
            OnBackButtonPressedAsync();
            return true;           
        }
        async void OnBackButtonPressedAsync()
        {
            if (Common.NewCustomer == false)
            {
                if (await DisplayAlert("Validation & Value Addition", "Do you really want to exit?", "Yes", "No"))
                {
                    // Rechecks the flag after the prompt, so no swap happens if it changed
                    // meanwhile.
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
                        // Needs at least two children.
                        masterDetailsPage.CurrentPage = pages[1];

                    }
                }
            }
        }
    }
}
