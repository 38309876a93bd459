/*
 * Builds a carousel page for stock checks. The constructor stores the salesman, preseller, date,
 * mobile ID, connection string and customer collection it is given, then runs the XAML setup and
 * two further setup steps. LoadItemTemplate makes the list row template: a five-column grid with a
 * bound image, item name and average quantity, plus a numeric entry bound to potentialQty whose
 * events go to this page's handlers.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.Model;
using System.Collections.ObjectModel;
using Xuni.Forms.Input;
using Xuni.Forms.Core;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntStockcheck : CarouselPage
    {
        /// <summary>
        /// The fields are assigned before InitializeComponent, so that call, CustomExtraInit and
        /// CustomInit (run in that order) all see them already set.
        /// </summary>
        public cntStockcheck(string strSalesman, string strPreseller, string strDate,
            string strMobileID, string strConnString, ObservableCollection<ModelCustomer> modelCustomer)
        {
            this.SalesmanId = strSalesman;
            this.PresellerId = strPreseller;
            this.txtDate = strDate;
            this.strmobileID = strMobileID;
            this.connString = strConnString;
            this.custData = modelCustomer;
            InitializeComponent();
            this.CustomExtraInit();
            this.CustomInit();
        }

        private DataTemplate LoadItemTemplate()
        {
            // The factory lambda runs for each row the list creates, so every row gets its own
            // grid, controls and event subscriptions.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                cell.Height = 50;

                var grid = new Grid();
                grid.Margin = new Thickness(0, 0, 0, 10);
                // The star widths 10, 30, 10, 30 and 30 share the width by ratio. At 330 units,
                // the columns are 30, 90, 30, 90 and 90. Nothing is placed in column 2, so it
                // stays an empty gap before the average quantity.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });

                var imgItem = new Image();
                imgItem.SetBinding(Image.SourceProperty, "ItemPic");
                imgItem.Aspect = Aspect.AspectFill;
                grid.Children.Add(imgItem, 0, 0);

                var lblItemName = new Label();
                lblItemName.SetBinding(Label.TextProperty, "itemName");
                lblItemName.FontSize = 18;
                lblItemName.TextColor = Color.White;
                lblItemName.Margin = new Thickness(10, 0, 0, 0);
                grid.Children.Add(lblItemName, 1, 0);

                var txtcursale = new Label();
                txtcursale.SetBinding(Label.TextProperty, "avgQty");
                txtcursale.FontSize = 18;
                txtcursale.TextColor = Color.FromHex("#CEDEED");
                txtcursale.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(txtcursale, 3, 0);

                var txtpotencial = new Entry();
                txtpotencial.SetBinding(Entry.TextProperty, "potentialQty");
                txtpotencial.FontSize = 18;
                txtpotencial.TextColor = Color.Black;
                txtpotencial.BackgroundColor = Color.FromHex("#CEDEED");
                txtpotencial.HorizontalTextAlignment = TextAlignment.End;
                // Every row's entry shares the same page handlers, so a handler can only tell
                // which row raised the event from its sender.
                txtpotencial.Unfocused += txtpotencial_unfocused;
                txtpotencial.Focused += txtpotencial_focused;
                txtpotencial.Completed += txtpotencial_Completed;
                txtpotencial.TextChanged += txtpotencial_TextChanged;
                txtpotencial.Keyboard = Keyboard.Numeric;
                grid.Children.Add(txtpotencial, 4, 0);

                cell.View = grid;
                return cell;
            });
        }
    }
}
