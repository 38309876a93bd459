/*
 * Adds list-cell construction and the back and reset handlers to the page. The back and reset
 * handlers each ask for confirmation and then replace the app's main page, so this page instance
 * is discarded afterwards.
 */
using System;

using Xuni.Forms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    public partial class tbImpactShoper : CarouselPage
    {

        private DataTemplate CreateAnswerTemplate()
        {
            // The factory runs once for each displayed cell, so every cell gets its own grid,
            // label and switch.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes the remaining width for the label, leaving the switch at
                // its natural size on the right.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var answerLabel = new Label { TextColor = Color.White };
                // The binding resolves against each item's Ans property; the switch below binds
                // Selected the same way.
                answerLabel.SetBinding(Label.TextProperty, "Ans");
                var labelStack = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                labelStack.Children.Add(answerLabel);
                grid.Children.Add(labelStack);

                var selectedSwitch = new Switch();
                selectedSwitch.SetBinding(Switch.IsToggledProperty, "Selected");
                Grid.SetColumn(selectedSwitch, 1);
                grid.Children.Add(selectedSwitch);

                return new ViewCell { Height = 60, View = grid };
            });
        }
    
        public async void BackButton(object sender, EventArgs e)
        {
            if (await DisplayAlert("Impact the Shopper", "Do you really want to exit?", "Yes", "No"))
                Application.Current.MainPage = new CustomerMenu();
        }

        public async void ResetButton(object sender, EventArgs e)
        {
            if (await DisplayAlert("Alert!", "Reset Impact The Shopper?", "Yes", "No"))
            {
                // A nonzero result triggers deletion first; both branches then call Bind and load
                // a fresh page.
                if (objPOSVM.checkEvalToday() != 0)
                { 
                    objPOSVM.DeletemanipulatedData(POSEvalAnswer);
                    Bind();
                    Application.Current.MainPage = new tbImpactShoper();
                }
                else
                {
                    Bind();
                    Application.Current.MainPage = new tbImpactShoper();
                }

            }
        }
    }
}
