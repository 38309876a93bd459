/*
 * Builds the row template for a stock list: each item becomes a 50-high cell whose grid shows a
 * picture, a name, a read-only in-use check box and a quantity, each filled by binding to the
 * item's properties.
 */
namespace RalbeTo.Xaml
{
    using Xamarin.Forms;
    using Xuni.Forms.Core;

    public partial class cntStockcheck : CarouselPage
    {
        /// <summary>
        /// Static, so the template can be built without a page instance; it reads no page state.
        /// </summary>
        private static DataTemplate CreateStockItemTemplate()
        {
            // The factory lambda runs for each cell the list creates, so every row gets its own
            // set of controls.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                var nameLabel = new Label();
                var picture = new Image();
                var inUseCheckBox = new XuniCheckBox();
                var qtyLabel = new Label();
                var cell = new ViewCell();

                cell.Height = 50;
                grid.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 10));
                // Star widths 10:40:20:30 sum to 100, so they act as percentages; on a 400-wide
                // row the columns are 40, 160, 80 and 120.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });

                picture.SetValue(Grid.RowProperty, 0);
                picture.SetValue(Grid.ColumnProperty, 0);
                // Binding paths resolve against each cell's item, so the item needs members named
                // exactly ItemPic, itemname, inUse and Qty; a missing one leaves that control at
                // its default.
                picture.SetBinding(Image.SourceProperty, "ItemPic");
                picture.SetValue(Image.AspectProperty, Aspect.AspectFill);
                grid.Children.Add(picture);

                nameLabel.SetValue(Grid.RowProperty, 0);
                nameLabel.SetValue(Grid.ColumnProperty, 1);
                nameLabel.SetBinding(Label.TextProperty, "itemname");
                nameLabel.SetValue(Label.FontSizeProperty, 18D);
                nameLabel.SetValue(Label.TextColorProperty, Color.White);
                nameLabel.SetValue(View.MarginProperty, new Thickness(10, 0, 0, 0));
                grid.Children.Add(nameLabel);

                // No row is set here; Grid.Row defaults to 0, matching the other controls.
                inUseCheckBox.SetValue(Grid.ColumnProperty, 2);
                inUseCheckBox.SetValue(VisualElement.BackgroundColorProperty, new Color(0.8078431487083435D, 0.8705882430076599D, 0.929411768913269D, 1));
                inUseCheckBox.SetValue(XuniCheckBox.ColorProperty, Color.Red);
                inUseCheckBox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                inUseCheckBox.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
                inUseCheckBox.SetBinding(XuniCheckBox.IsCheckedProperty, "inUse");
                // Disabled so the user cannot toggle it; it only shows the bound inUse value.
                inUseCheckBox.SetValue(VisualElement.IsEnabledProperty, false);
                grid.Children.Add(inUseCheckBox);

                qtyLabel.SetValue(Grid.RowProperty, 0);
                qtyLabel.SetValue(Grid.ColumnProperty, 3);
                qtyLabel.SetBinding(Label.TextProperty, "Qty");
                qtyLabel.SetValue(Label.FontSizeProperty, 18D);
                qtyLabel.SetValue(Label.TextColorProperty, Color.White);
                qtyLabel.SetValue(View.MarginProperty, new Thickness(10, 0, 0, 0));
                grid.Children.Add(qtyLabel);

                cell.View = grid;
                return cell;
            });
        }
    }
}
