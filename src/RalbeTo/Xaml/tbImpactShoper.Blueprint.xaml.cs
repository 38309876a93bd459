/*
 * Builds four carousel pages in code, wiring list templates and tap handlers.
 */
using Xamarin.Forms;

namespace RalbeTo.Xaml
{
    public partial class tbImpactShoper : Xamarin.Forms.CarouselPage
    {
        /// <summary>
        /// Pages appear in the order they are added to Children.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Shopper questions page
            tbShoperQuestion = new ContentPage();
            tbShoperQuestion.BackgroundImage = "Resource/Drawable/Menubg3Red.png";

            var questionPageGrid = new Grid();
            questionPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            questionPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(92, GridUnitType.Star) });
            questionPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Star) });
            questionPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            questionPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            questionPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            var questionTitle = new Label
            {
                Text = "Impact The Shopper",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 28,
                FontFamily = "Arial",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(questionTitle, 0);
            Grid.SetColumn(questionTitle, 1);
            questionPageGrid.Children.Add(questionTitle);

            imgEval = new Image { Source = "Resources/Drawable/arrowR.png", HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(imgEval, 0);
            Grid.SetColumn(imgEval, 2);
            var evalTap = new TapGestureRecognizer();
            evalTap.Tapped += TapGestureRecognizer_Tapped;
            imgEval.GestureRecognizers.Add(evalTap);
            questionPageGrid.Children.Add(imgEval);

            var questionScroll = new ScrollView { Margin = new Thickness(15, 0, 15, 0) };
            Grid.SetColumnSpan(questionScroll, 3);
            Grid.SetRow(questionScroll, 1);

            var questionGrid = new Grid();
            Grid.SetColumnSpan(questionGrid, 3);
            Grid.SetRow(questionGrid, 1);
            questionGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            questionlist = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(questionlist, 0);
            Grid.SetColumn(questionlist, 0);
            questionGrid.Children.Add(questionlist);

            questionScroll.Content = questionGrid;
            questionPageGrid.Children.Add(questionScroll);
            tbShoperQuestion.Content = questionPageGrid;
            Children.Add(tbShoperQuestion);

            // Stick containers page
            tbStickCnt = new ContentPage();
            tbStickCnt.BackgroundImage = "Resource/Drawable/Menubg3Red.jpg";

            var stickPageGrid = new Grid();
            stickPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            stickPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            stickPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            stickPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            stickPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            stickPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            var stickBackImage = new Image { Source = "Resources/Drawable/arrowL.png" };
            Grid.SetRow(stickBackImage, 0);
            Grid.SetColumn(stickBackImage, 0);
            var stickBackTap = new TapGestureRecognizer();
            stickBackTap.Tapped += TapGestureRecognizer_Tapped_1;
            stickBackImage.GestureRecognizers.Add(stickBackTap);
            stickPageGrid.Children.Add(stickBackImage);

            var stickNextImage = new Image { Source = "Resources/Drawable/arrowR.png", HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(stickNextImage, 0);
            Grid.SetColumn(stickNextImage, 2);
            var stickNextTap = new TapGestureRecognizer();
            stickNextTap.Tapped += TapGestureRecognizer_Tapped_4;
            stickNextImage.GestureRecognizers.Add(stickNextTap);
            stickPageGrid.Children.Add(stickNextImage);

            var stickScroll = new ScrollView { Margin = new Thickness(15, 0, 15, 0) };
            Grid.SetColumnSpan(stickScroll, 3);
            Grid.SetRow(stickScroll, 1);

            var stickGrid = new Grid();
            Grid.SetColumnSpan(stickGrid, 3);
            Grid.SetRow(stickGrid, 1);
            stickGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            stickGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            stickGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            stickGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            stickGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });

            var stickTitle = new Label { Text = "6.Stick Containers", FontSize = 18, TextColor = Color.White };
            Grid.SetRow(stickTitle, 0);
            Grid.SetColumn(stickTitle, 0);
            Grid.SetColumnSpan(stickTitle, 2);
            stickGrid.Children.Add(stickTitle);

            lstStickContainers = new ListView
            {
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.White
            };
            Grid.SetRow(lstStickContainers, 1);
            Grid.SetColumn(lstStickContainers, 0);
            Grid.SetColumnSpan(lstStickContainers, 2);
            lstStickContainers.SetBinding(ListView.ItemsSourceProperty, "listStickAnsw");
            var stickTemplate = new DataTemplate();
            var stickCell = new StickContainerCellTemplate
            {
                parentValues = new object[] { stickTemplate, lstStickContainers, stickGrid, stickScroll, stickPageGrid, tbStickCnt, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)stickTemplate).LoadTemplate = stickCell.LoadDataTemplate;
            lstStickContainers.ItemTemplate = stickTemplate;
            stickGrid.Children.Add(lstStickContainers);

            var remarkLabel = new Label { Text = "Remark :", FontSize = 18, TextColor = Color.White };
            Grid.SetRow(remarkLabel, 2);
            Grid.SetColumn(remarkLabel, 0);
            stickGrid.Children.Add(remarkLabel);

            txtBxRemark = new Entry
            {
                Placeholder = " Enter Remark",
                TextColor = Color.Black,
                BackgroundColor = Color.FromHex("#CEDEED")
            };
            Grid.SetRow(txtBxRemark, 2);
            Grid.SetColumn(txtBxRemark, 1);
            txtBxRemark.TextChanged += txtBxRemark_TextChanged;
            stickGrid.Children.Add(txtBxRemark);

            stickScroll.Content = stickGrid;
            stickPageGrid.Children.Add(stickScroll);

            var stickButtons = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = Color.FromHex("#3D0002") };
            Grid.SetRow(stickButtons, 2);
            Grid.SetColumnSpan(stickButtons, 3);

            ImpShprDlt = new Button
            {
                Image = "Resources/drawable/delete.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            ImpShprDlt.Clicked += ImpShprDlt_Clicked;
            stickButtons.Children.Add(ImpShprDlt);

            CCSave = new Button
            {
                Image = "Resources/drawable/save.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            CCSave.Clicked += CCSave_Clicked;
            stickButtons.Children.Add(CCSave);

            stickPageGrid.Children.Add(stickButtons);
            tbStickCnt.Content = stickPageGrid;
            Children.Add(tbStickCnt);

            // Investments page
            tbInvestments = new ContentPage();
            tbInvestments.BackgroundImage = "Resource/Drawable/Menubg3Red.png";

            var investmentPageGrid = new Grid();
            investmentPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            investmentPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            investmentPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            investmentPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            investmentPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            investmentPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            var investmentTitle = new Label
            {
                Text = "Investments",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 28,
                FontFamily = "Arial",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(investmentTitle, 0);
            Grid.SetColumn(investmentTitle, 1);
            investmentPageGrid.Children.Add(investmentTitle);

            imgInv = new Image { Source = "Resources/Drawable/arrowL.png" };
            Grid.SetRow(imgInv, 0);
            Grid.SetColumn(imgInv, 0);
            var invTap = new TapGestureRecognizer();
            invTap.Tapped += TapGestureRecognizer_Tapped_2;
            imgInv.GestureRecognizers.Add(invTap);
            investmentPageGrid.Children.Add(imgInv);

            mainGrid1 = new Grid { Margin = new Thickness(15, 0, 15, 0) };
            Grid.SetColumnSpan(mainGrid1, 3);
            Grid.SetRow(mainGrid1, 1);
            mainGrid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            mainGrid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            mainGrid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            mainGrid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            mainGrid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            mainGrid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

            var availableLabel = new Label
            {
                Text = "Available",
                FontSize = 14,
                TextColor = Color.Gold,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(availableLabel, 0);
            Grid.SetColumn(availableLabel, 1);
            mainGrid1.Children.Add(availableLabel);

            var newLabel = new Label
            {
                Text = "New",
                FontSize = 14,
                TextColor = Color.Gold,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(newLabel, 0);
            Grid.SetColumn(newLabel, 2);
            mainGrid1.Children.Add(newLabel);

            var repairLabel = new Label
            {
                Text = "Repair",
                FontSize = 14,
                TextColor = Color.Gold,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(repairLabel, 0);
            Grid.SetColumn(repairLabel, 3);
            mainGrid1.Children.Add(repairLabel);

            lstinvestments = new ListView
            {
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.White
            };
            Grid.SetRow(lstinvestments, 1);
            Grid.SetColumn(lstinvestments, 0);
            Grid.SetColumnSpan(lstinvestments, 4);
            lstinvestments.SetBinding(ListView.ItemsSourceProperty, "getitemss");
            var investmentTemplate = new DataTemplate();
            var investmentCell = new InvestmentCellTemplate
            {
                parentValues = new object[] { investmentTemplate, lstinvestments, mainGrid1, investmentPageGrid, tbInvestments, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)investmentTemplate).LoadTemplate = investmentCell.LoadDataTemplate;
            lstinvestments.ItemTemplate = investmentTemplate;
            mainGrid1.Children.Add(lstinvestments);
            investmentPageGrid.Children.Add(mainGrid1);

            var investmentButtons = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = Color.FromHex("#3D0002") };
            Grid.SetRow(investmentButtons, 2);
            Grid.SetColumnSpan(investmentButtons, 3);

            btnadd = new Button
            {
                Image = "Resources/Drawable/neww.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            btnadd.Clicked += Btnadd_Clicked;
            investmentButtons.Children.Add(btnadd);

            btnok = new Button
            {
                Image = "Resources/Drawable/Proceed.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            btnok.Clicked += Btnok_Clicked;
            btnok.IsEnabled = false;
            btnok.Opacity = 0.3;
            investmentButtons.Children.Add(btnok);

            investmentPageGrid.Children.Add(investmentButtons);
            tbInvestments.Content = investmentPageGrid;
            Children.Add(tbInvestments);

            // Supplier summary page
            tbInvestmentsummary = new ContentPage();
            tbInvestmentsummary.BackgroundImage = "Resource/Drawable/Menubg3Red.png";

            var summaryPageGrid = new Grid();
            summaryPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            summaryPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            summaryPageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            summaryPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            summaryPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            summaryPageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            var supplierTitle = new Label
            {
                Text = "Supplier",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 30,
                FontFamily = "Arial",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(supplierTitle, 0);
            Grid.SetColumn(supplierTitle, 1);
            summaryPageGrid.Children.Add(supplierTitle);

            mainGrid2 = new Grid();
            Grid.SetColumnSpan(mainGrid2, 3);
            Grid.SetRow(mainGrid2, 1);
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            mainGrid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            InvSupSummary = new ListView
            {
                Margin = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.White
            };
            Grid.SetRow(InvSupSummary, 0);
            Grid.SetColumn(InvSupSummary, 0);
            var summaryTemplate = new DataTemplate();
            var summaryCell = new SupplierSummaryCellTemplate
            {
                parentValues = new object[] { summaryTemplate, InvSupSummary, mainGrid2, summaryPageGrid, tbInvestmentsummary, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)summaryTemplate).LoadTemplate = summaryCell.LoadDataTemplate;
            InvSupSummary.ItemTemplate = summaryTemplate;
            mainGrid2.Children.Add(InvSupSummary);
            summaryPageGrid.Children.Add(mainGrid2);

            var summaryButtons = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = Color.FromHex("#3D0002") };
            Grid.SetRow(summaryButtons, 2);
            Grid.SetColumnSpan(summaryButtons, 3);

            btnBack = new Button
            {
                Image = "Resources/Drawable/edit.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            btnBack.Clicked += BtnBack_Clicked;
            summaryButtons.Children.Add(btnBack);

            btnSave = new Button
            {
                Image = "Resources/Drawable/save.png",
                BackgroundColor = Color.FromHex("#3D0002"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            btnSave.Clicked += BtnSave_Clicked;
            summaryButtons.Children.Add(btnSave);

            summaryPageGrid.Children.Add(summaryButtons);
            tbInvestmentsummary.Content = summaryPageGrid;
            Children.Add(tbInvestmentsummary);
        }
    }
}
