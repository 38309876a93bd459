using System;

using Xuni.Forms.Input;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    public partial class tbImpactShoper : CarouselPage
    {
        /// <summary>
        /// Loads the XAML at runtime and then binds each named element to its field by name. A name
        /// missing from the XAML leaves its field null, so names here must match the markup
        /// exactly.
        /// </summary>
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(tbImpactShoper));
            tbShoperQuestion = this.FindByName<ContentPage>("tbShoperQuestion");
            imgEval = this.FindByName<Image>("imgEval");
            questionlist = this.FindByName<StackLayout>("questionlist");
            tbStickCnt = this.FindByName<ContentPage>("tbStickCnt");
            lstStickContainers = this.FindByName<ListView>("lstStickContainers");
            txtBxRemark = this.FindByName<Entry>("txtBxRemark");
            ImpShprDlt = this.FindByName<Button>("ImpShprDlt");
            CCSave = this.FindByName<Button>("CCSave");
            tbInvestments = this.FindByName<ContentPage>("tbInvestments");
            imgInv = this.FindByName<Image>("imgInv");
            mainGrid1 = this.FindByName<Grid>("mainGrid1");
            lstinvestments = this.FindByName<ListView>("lstinvestments");
            btnadd = this.FindByName<Button>("btnadd");
            btnok = this.FindByName<Button>("btnok");
            tbInvestmentsummary = this.FindByName<ContentPage>("tbInvestmentsummary");
            mainGrid2 = this.FindByName<Grid>("mainGrid2");
            InvSupSummary = this.FindByName<ListView>("InvSupSummary");
            btnBack = this.FindByName<Button>("btnBack");
            btnSave = this.FindByName<Button>("btnSave");
        }

        private DataTemplate CreateAnswerTemplate()
        {
            // The factory runs once per cell, so every row gets its own controls bound to that
            // item's Ans and Selected.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var answerLabel = new Label { TextColor = Color.White };
                answerLabel.SetBinding(Label.TextProperty, "Ans");
                var labelStack = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                labelStack.Children.Add(answerLabel);
                grid.Children.Add(labelStack);

                var selectedSwitch = new Switch();
                selectedSwitch.SetBinding(Switch.IsToggledProperty, "Selected");
                Grid.SetColumn(selectedSwitch, 1);
                grid.Children.Add(selectedSwitch);

                // The fixed height of 60 keeps rows uniform.
                return new ViewCell { Height = 60, View = grid };
            });
        }
    
        /// <summary>
        /// Declared async void so it can be wired as an event handler. Only "Yes" leaves, and
        /// setting MainPage replaces the whole stack, so there is no way back to this page.
        /// </summary>
        public async void BackButton(object sender, EventArgs e)
        {
            if (await DisplayAlert("Impact the Shopper", "Do you really want to exit?", "Yes", "No"))
                Application.Current.MainPage = new CustomerMenu();
        }

        public async void ResetButton(object sender, EventArgs e)
        {
            if (await DisplayAlert("Alert!", "Reset Impact The Shopper?", "Yes", "No"))
            {
                // A nonzero result from checkEvalToday leads to deleting the saved answers first.
                // With zero, the page is only rebound and reloaded.
                if (objPOSVM.checkEvalToday() != 0)
                { 
                    objPOSVM.DeletemanipulatedData(POSEvalAnswer);
                    Bind();
                    // Replacing MainPage with a new instance is what reloads the page. The current
                    // instance and its in-memory state are dropped rather than refreshed in place.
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
