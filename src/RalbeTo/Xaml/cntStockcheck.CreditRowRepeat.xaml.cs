/*
 * Builds one list row as a ViewCell: a five-column grid showing an item picture, its name, a
 * read-only in-use checkbox, and current and potential quantity labels, each bound by property
 * name to the row's binding context. All elements share one NameScope, so the three registered
 * names resolve within this row. Each call creates a new cell tree, so every row gets its own
 * controls.
 */
namespace RalbeTo.Xaml
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xuni.Forms.Core;

    public partial class cntStockcheck : CarouselPage
    {
        private sealed partial class db
        {
            internal object LoadDataTemplate()
            {
                // Fixed 50-unit row height; the grid's 10-unit bottom margin is taken out of this
                // space.
                ViewCell root0 = new ViewCell();
                NameScope namescope = new NameScope();
                NameScope.SetNameScope(root0, namescope);
                root0.Height = 50;

                Grid parentGrid = new Grid();
                NameScope.SetNameScope(parentGrid, namescope);
                parentGrid.Margin = new Thickness(0, 0, 0, 10);
                // Star widths total 110, so on a 330-wide row column 0 gets 330*10/110 = 30 and
                // each 30-star column gets 90.
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });

                Image itemimage = new Image();
                NameScope.SetNameScope(itemimage, namescope);
                Grid.SetRow(itemimage, 0);
                Grid.SetColumn(itemimage, 0);
                // Binding paths resolve against each row's BindingContext and are case-sensitive,
                // so the mixed casing ("ItemPic", "itemname") must match the source properties as
                // written.
                itemimage.SetBinding(Image.SourceProperty, new Binding("ItemPic"));
                itemimage.Aspect = Aspect.AspectFill;
                parentGrid.Children.Add(itemimage);

                Label itemname = new Label();
                NameScope.SetNameScope(itemname, namescope);
                Grid.SetRow(itemname, 0);
                Grid.SetColumn(itemname, 1);
                itemname.SetBinding(Label.TextProperty, new Binding("itemname"));
                itemname.FontSize = 18;
                itemname.TextColor = Color.White;
                itemname.Margin = new Thickness(10, 0, 0, 0);
                parentGrid.Children.Add(itemname);

                XuniCheckBox inUseevsum = new XuniCheckBox();
                NameScope.SetNameScope(inUseevsum, namescope);
                ((INameScope)namescope).RegisterName("inUseevsum", inUseevsum);
                // No row is set, so the checkbox sits in the grid's default row 0 like the other
                // elements.
                Grid.SetColumn(inUseevsum, 2);
                inUseevsum.BackgroundColor = new Color(0.8078431487083435, 0.8705882430076599, 0.929411768913269, 1);
                inUseevsum.HorizontalOptions = LayoutOptions.Start;
                inUseevsum.VerticalOptions = LayoutOptions.Start;
                inUseevsum.SetBinding(XuniCheckBox.IsCheckedProperty, new Binding("inUse"));
                // The Checked handler is attached before IsEnabled is cleared. Because the box is
                // disabled, the user cannot tick it directly, and its state comes only from the
                // inUse binding.
                inUseevsum.Checked += new System.EventHandler(root.inUseevsum_Checked);
                inUseevsum.IsEnabled = false;
                parentGrid.Children.Add(inUseevsum);

                Label txtCurresale = new Label();
                NameScope.SetNameScope(txtCurresale, namescope);
                ((INameScope)namescope).RegisterName("txtCurresale", txtCurresale);
                Grid.SetRow(txtCurresale, 0);
                Grid.SetColumn(txtCurresale, 3);
                txtCurresale.SetBinding(Label.TextProperty, new Binding("currentQty"));
                txtCurresale.FontSize = 18;
                txtCurresale.TextColor = Color.White;
                txtCurresale.Margin = new Thickness(10, 0, 0, 0);
                parentGrid.Children.Add(txtCurresale);

                Label txtPotentialsale = new Label();
                NameScope.SetNameScope(txtPotentialsale, namescope);
                ((INameScope)namescope).RegisterName("txtPotentialsale", txtPotentialsale);
                Grid.SetRow(txtPotentialsale, 0);
                Grid.SetColumn(txtPotentialsale, 4);
                txtPotentialsale.SetBinding(Label.TextProperty, new Binding("potentialQty"));
                txtPotentialsale.FontSize = 18;
                txtPotentialsale.TextColor = Color.White;
                txtPotentialsale.Margin = new Thickness(10, 0, 0, 0);
                parentGrid.Children.Add(txtPotentialsale);

                // The grid becomes the cell's single view, and the cell rather than the grid is
                // returned as the template content.
                root0.View = parentGrid;
                return root0;
            }
        }
    }
}
