/*
 * Builds four swipeable pages in code: stock check, stock summary, credit evaluation and credit
 * summary. Each page has a title row, a bound list and a bar of three buttons. The constructor
 * hides the navigation bar and calls InitializeComponent, which assembles the pages through small
 * static factory helpers. It then creates empty summary and sale model objects and a
 * DataAccessHandler. Each list takes its rows from a named property on the binding context it
 * inherits, and most bar buttons start disabled.
 */
using System;
using System.Collections.Generic;
 
using RalbeTo.Models.Response;
using RalbeTo.Services;
using RalbeTo.Models;
using RalbeTo.clsModels.Request;
using RalbeTo.Models.Request;
using RalbeTo.clsModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using RalbeTo.DataAccess.Domain;
using RalbeTo.PageModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class cntStockcheck : CarouselPage
    {
        /// <summary>
        /// Working state for the four pages. The constructor creates only objCrediEvalSumm,
        /// objSummary, objPotential and objCrntSale; the lists and the other single objects stay
        /// null until something assigns them.
        /// </summary>
        user objUser;
        List<tbl_stocklist> lstStock;
        tbl_CreditEvalSummary objCrediEvalSumm;
        GetItemCreditEvalSummary ObjGetItemCreditEvalSummary;
        List<GetItemCreditEvalSummary> lstGetItemCreditEvalSummary;
        List<tbl_stocklistsummary> lstStocksummary;
        tbl_CurrentSale objCrntSale;
        IList<tbl_StockSummary> StockSummary;
        IList<tbl_CreditEvalSummary> lst_CredistSummary;
        IList<tbl_CurrentSale> currentsale;
        IList<tbl_PotentialSale> PotentialSale;
        tbl_StockSummary objSummary;
        tbl_PotentialSale objPotential;

        DataAccessHandler objHelper;

        /// <summary>
        /// Fill shared by every bar button and button bar. It is static readonly rather than const
        /// because Color is a struct built at run time.
        /// </summary>
        static readonly Color barColor = Color.FromRgb(0, 31, 53);
        const string pageBackground = "Resource/Drawable/Menubg3Blue.jpg";

        ContentPage cntStockentry;
        Grid mainGrid1;
        ListView cmbItems;
        Button btnadd;
        Button btnok;
        Button btnnext;

        ContentPage cntStocksummary;
        Grid mainGrid2;
        ListView cmbItemsummary;
        Button btnedit;
        Button btnforward;
        Button btnnext2;

        ContentPage cntCreditEval;
        Grid mainGrid3;
        ListView cmbCreditEval;
        Button btnprev;
        Button btnaddCrediEval;
        Button btnokCrediEval;

        ContentPage cntCreditSummary;
        Grid mainGrid4;
        ListView cmbCreditEvalSummary;
        Button btnprev1;
        Button btneditCreditSummary;
        Button btnforwardCreditSummary;

        /// <summary>
        /// InitializeComponent runs before the model objects exist, so nothing during page
        /// construction can read them.
        /// </summary>
        public cntStockcheck()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            objCrediEvalSumm = new tbl_CreditEvalSummary();
            objSummary = new tbl_StockSummary();
            objPotential = new tbl_PotentialSale();
            objHelper = new DataAccessHandler();
            objCrntSale = new tbl_CurrentSale();
             
        }

        /// <summary>
        /// The order of the Children.Add calls sets the swipe order of the carousel, so moving a
        /// block moves its page. Each block follows one pattern: page grid, title, arrows, list
        /// grid with one bound list, then the button bar.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Stock check page
            Grid stockEntryGrid = CreatePageGrid();
            stockEntryGrid.Children.Add(CreateTitle("Stock Check"));
            stockEntryGrid.Children.Add(CreateArrow("Resources/Drawable/arrowR.png", 2));
            mainGrid1 = CreateSingleListGrid();
            cmbItems = CreateItemList("getitemss", CreateStockItemCell);
            Grid.SetRow(cmbItems, 0);
            Grid.SetColumn(cmbItems, 0);
            mainGrid1.Children.Add(cmbItems);
            stockEntryGrid.Children.Add(mainGrid1);
            btnadd = CreateBarButton("Resources/Drawable/neww.png", LayoutOptions.EndAndExpand, btnadd_Click, false);
            btnok = CreateBarButton("Resources/Drawable/Proceed.png", LayoutOptions.CenterAndExpand, btnok_Click, false);
            btnnext = CreateBarButton("Resources/Drawable/nexts.png", LayoutOptions.StartAndExpand, btnnext_Click, true);
            stockEntryGrid.Children.Add(CreateButtonBar(btnadd, btnok, btnnext));
            cntStockentry = new ContentPage { BackgroundImage = pageBackground, Content = stockEntryGrid };
            Children.Add(cntStockentry);

            // Stock summary page
            Grid stockSummaryGrid = CreatePageGrid();
            stockSummaryGrid.Children.Add(CreateTitle("Stock Summary"));
            stockSummaryGrid.Children.Add(CreateArrow("Resources/Drawable/arrowL.png", 0));
            stockSummaryGrid.Children.Add(CreateArrow("Resources/Drawable/arrowR.png", 2));
            mainGrid2 = CreateSingleListGrid();
            cmbItemsummary = CreateItemList("getitemssummary", CreateStockSummaryCell);
            Grid.SetRow(cmbItemsummary, 0);
            Grid.SetColumn(cmbItemsummary, 0);
            mainGrid2.Children.Add(cmbItemsummary);
            stockSummaryGrid.Children.Add(mainGrid2);
            btnedit = CreateBarButton("Resources/Drawable/edit.png", LayoutOptions.EndAndExpand, btnedit_Click, false);
            btnforward = CreateBarButton("Resources/Drawable/save.png", LayoutOptions.CenterAndExpand, btnforward_Click, false);
            btnnext2 = CreateBarButton("Resources/Drawable/nexts.png", LayoutOptions.StartAndExpand, btnnext2_Click, true);
            stockSummaryGrid.Children.Add(CreateButtonBar(btnedit, btnforward, btnnext2));
            cntStocksummary = new ContentPage { BackgroundImage = pageBackground, Content = stockSummaryGrid };
            Children.Add(cntStocksummary);

            // Credit evaluation page
            Grid creditEvalGrid = CreatePageGrid();
            creditEvalGrid.Children.Add(CreateTitle("Credit Evaluation"));
            creditEvalGrid.Children.Add(CreateArrow("Resources/Drawable/arrowL.png", 0));
            creditEvalGrid.Children.Add(CreateArrow("Resources/Drawable/arrowR.png", 2));
            mainGrid3 = CreateSalesListGrid();
            cmbCreditEval = CreateItemList("listCurrentSale", CreateCurrentSaleCell);
            Grid.SetRow(cmbCreditEval, 1);
            Grid.SetColumnSpan(cmbCreditEval, 5);
            mainGrid3.Children.Add(cmbCreditEval);
            creditEvalGrid.Children.Add(mainGrid3);
            btnprev = CreateBarButton("Resources/Drawable/previous.png", LayoutOptions.EndAndExpand, btnprev_Click, true);
            btnaddCrediEval = CreateBarButton("Resources/Drawable/neww.png", LayoutOptions.CenterAndExpand, btnaddCrediEval_Click, false);
            btnokCrediEval = CreateBarButton("Resources/Drawable/Proceed.png", LayoutOptions.StartAndExpand, btnokCrediEval_Click, false);
            creditEvalGrid.Children.Add(CreateButtonBar(btnprev, btnaddCrediEval, btnokCrediEval));
            cntCreditEval = new ContentPage { BackgroundImage = pageBackground, Content = creditEvalGrid };
            Children.Add(cntCreditEval);

            // Credit summary page
            Grid creditSummaryGrid = CreatePageGrid();
            creditSummaryGrid.Children.Add(CreateTitle("Credit Summary"));
            creditSummaryGrid.Children.Add(CreateArrow("Resources/Drawable/arrowL.png", 0));
            mainGrid4 = CreateSalesListGrid();
            cmbCreditEvalSummary = CreateItemList("getCredititems", CreateCreditSummaryCell);
            Grid.SetRow(cmbCreditEvalSummary, 1);
            Grid.SetColumnSpan(cmbCreditEvalSummary, 5);
            mainGrid4.Children.Add(cmbCreditEvalSummary);
            creditSummaryGrid.Children.Add(mainGrid4);
            btnprev1 = CreateBarButton("Resources/Drawable/previous.png", LayoutOptions.EndAndExpand, btnprev1_Click, false);
            btneditCreditSummary = CreateBarButton("Resources/Drawable/edit.png", LayoutOptions.CenterAndExpand, btneditCreditSummary_Click, false);
            btnforwardCreditSummary = CreateBarButton("Resources/Drawable/save.png", LayoutOptions.StartAndExpand, btnforwardCrediSummary_Click, false);
            creditSummaryGrid.Children.Add(CreateButtonBar(btnprev1, btneditCreditSummary, btnforwardCreditSummary));
            cntCreditSummary = new ContentPage { BackgroundImage = pageBackground, Content = creditSummaryGrid };
            Children.Add(cntCreditSummary);
        }

        /// <summary>
        /// Rows split the height 8:84:8, so on a 1000-unit screen the title and bar rows get 80
        /// each and the content row gets 840. Columns split 7.18:85:7.18, which gives the middle
        /// column about 85.5% of the width.
        /// </summary>
        static Grid CreatePageGrid()
        {
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            return grid;
        }

        static Label CreateTitle(string text)
        {
            Label title = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 30,
                FontFamily = "Arial",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(title, 0);
            Grid.SetColumn(title, 1);
            return title;
        }

        /// <summary>
        /// Column 0 holds a left arrow and column 2 a right arrow, both in the title row beside the
        /// centred title.
        /// </summary>
        static Image CreateArrow(string source, int column)
        {
            Image arrow = new Image { Source = source };
            Grid.SetRow(arrow, 0);
            Grid.SetColumn(arrow, column);
            arrow.GestureRecognizers.Add(new TapGestureRecognizer());
            return arrow;
        }

        /// <summary>
        /// Sits in the middle page row across all three page columns, with a single cell for the
        /// list.
        /// </summary>
        static Grid CreateSingleListGrid()
        {
            Grid grid = new Grid();
            Grid.SetColumnSpan(grid, 3);
            Grid.SetRow(grid, 1);
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });
            return grid;
        }

        /// <summary>
        /// A fixed 30-unit heading row sits above a row that takes the rest of the height. The five
        /// columns weigh 10:30:10:30:30 out of 110. The headings land in columns 3 and 4, so cells
        /// in the list below, which spans all five columns, must align with those two.
        /// </summary>
        static Grid CreateSalesListGrid()
        {
            Grid grid = new Grid();
            Grid.SetColumnSpan(grid, 3);
            Grid.SetRow(grid, 1);
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            grid.Children.Add(CreateColumnHeading("Current Sale", 3));
            grid.Children.Add(CreateColumnHeading("Potential Sale", 4));
            return grid;
        }

        static Label CreateColumnHeading(string text, int column)
        {
            Label heading = new Label
            {
                Text = text,
                FontSize = 12,
                TextColor = Color.White
            };
            Grid.SetRow(heading, 0);
            Grid.SetColumn(heading, column);
            return heading;
        }

        /// <summary>
        /// loadTemplate is called to build each cell. ItemsSource binds to the itemsPath property
        /// of whatever binding context the list inherits.
        /// </summary>
        static ListView CreateItemList(string itemsPath, Func<object> loadTemplate)
        {
            ListView list = new ListView
            {
                Margin = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.White,
                ItemTemplate = new DataTemplate(loadTemplate)
            };
            list.SetBinding(ListView.ItemsSourceProperty, itemsPath);
            return list;
        }

        /// <summary>
        /// The handler is attached even when the button starts disabled. It only fires after
        /// IsEnabled becomes true.
        /// </summary>
        static Button CreateBarButton(string image, LayoutOptions horizontalOptions, EventHandler clicked, bool enabled)
        {
            Button button = new Button
            {
                Image = image,
                BackgroundColor = barColor,
                HorizontalOptions = horizontalOptions
            };
            button.Clicked += clicked;
            button.IsEnabled = enabled;
            return button;
        }

        /// <summary>
        /// Buttons are added left to right in argument order. The three expand options share the
        /// spare width, and End, Center and Start draw the icons toward the middle.
        /// </summary>
        static StackLayout CreateButtonBar(params Button[] buttons)
        {
            StackLayout bar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = barColor
            };
            Grid.SetRow(bar, 2);
            Grid.SetColumnSpan(bar, 3);
            foreach (Button button in buttons)
            {
                bar.Children.Add(button);
            }
            return bar;
        }
    }
}
