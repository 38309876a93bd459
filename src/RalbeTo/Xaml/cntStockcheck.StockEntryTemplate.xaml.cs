/*
 * Builds the row template for a stock list, where each row is a ViewCell holding a four-column
 * grid with a bound picture, item name and numeric quantity entry. The factory lambda runs once
 * per created cell, so every row gets its own controls, name scope and subscriptions to this
 * page's quantity handlers.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;

namespace RalbeTo.Xaml
{
    public partial class cntStockcheck : CarouselPage
    {
        DataTemplate LoadDataTemplate()
        {
            var itemTemplate = new DataTemplate(() =>
            {
                ViewCell vcell = new ViewCell();
                INameScope nameScope = new NameScope();
                // Each cell gets its own name scope, so the name txtqty can be registered in every
                // row without clashing and is looked up relative to that cell.
                NameScope.SetNameScope(vcell, nameScope);
                Grid grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                // Star widths 10/40/10/40 split the row 10%, 40%, 10% and 40%; column 2 stays
                // empty as a gap before the quantity entry.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
                Image pic = new Image { };
                pic.SetBinding(Image.SourceProperty, "ItemPic");
                pic.Aspect = Aspect.AspectFill;
                vcell.Height = 50;
                grid.Children.Add(pic, 0, 0);
                Label lblMaterialDesc = new Label { };
                grid.Children.Add(lblMaterialDesc, 1, 0);
                lblMaterialDesc.SetBinding(Label.TextProperty, "itemname");
                lblMaterialDesc.FontSize = 18;
                lblMaterialDesc.TextColor = Color.White;
                lblMaterialDesc.Margin = new Thickness(10,0,0,0);
                Entry txtqty = new Entry { HorizontalTextAlignment = TextAlignment.End, BackgroundColor = Color.FromHex("#CEDEED"), FontSize = 18, TextColor = Color.Black };
                grid.Children.Add(txtqty, 3, 0);
                txtqty.SetBinding(Entry.TextProperty, "Qty");
                // Every row shares these three handlers, and the sender argument is the Entry that
                // raised the event.
                txtqty.Unfocused += txtqty_unfocused;
                txtqty.Focused += txtqty_focused;
                txtqty.TextChanged += txtqty_TextChanged;
                txtqty.Keyboard = Keyboard.Numeric;
                nameScope.RegisterName("txtqty", txtqty);
                vcell.View = grid;
                return vcell;
            });
            return itemTemplate;
        }
    }
}
