/*
 * Builds one list row in code: a ViewCell wrapping a three-column grid with a name label and two
 * numeric entries. The controls are bound to the row item's Name, RetailVol and WholesaleVol. Each
 * entry's text, focus and completion events are routed to handler methods on root. ff only carries
 * a parentValues array and a root page reference.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {
        private sealed partial class fe
        {
            /// <summary>
            /// Every call creates fresh controls and a fresh cell, so no two rows share a view
            /// instance.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Star widths are proportional: 30, 35 and 35 out of a total of 100 give the name
                // column 30% of the grid width and each entry 35%.
                var nameColumn = new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) };
                var retailColumn = new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) };
                var wholesaleColumn = new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) };

                var nameLabel = new Label();
                var txtCR = new Entry();
                var txtCWh = new Entry();
                var grid = new Grid();
                var cell = new ViewCell();

                // Every call uses a new scope, so "txtCR" and "txtCWh" are registered once per row
                // rather than twice in one scope, which would fail as a duplicate name.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                NameScope.SetNameScope(grid, nameScope);
                NameScope.SetNameScope(nameColumn, nameScope);
                NameScope.SetNameScope(retailColumn, nameScope);
                NameScope.SetNameScope(wholesaleColumn, nameScope);
                NameScope.SetNameScope(nameLabel, nameScope);
                NameScope.SetNameScope(txtCR, nameScope);
                ((INameScope)nameScope).RegisterName("txtCR", txtCR);
                NameScope.SetNameScope(txtCWh, nameScope);
                ((INameScope)nameScope).RegisterName("txtCWh", txtCWh);

                cell.Height = 50;
                grid.Margin = new Thickness(0, 0, 0, 10);
                grid.ColumnDefinitions.Add(nameColumn);
                grid.ColumnDefinitions.Add(retailColumn);
                grid.ColumnDefinitions.Add(wholesaleColumn);

                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                // Binding paths resolve against the cell's BindingContext, which is the row's
                // item.
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.FontSize = 16;
                nameLabel.TextColor = Color.White;
                grid.Children.Add(nameLabel);

                Grid.SetRow(txtCR, 0);
                Grid.SetColumn(txtCR, 1);
                // Entry.Text binds two-way by default, so typed values are written back to
                // RetailVol on the item.
                txtCR.SetBinding(Entry.TextProperty, "RetailVol");
                txtCR.FontSize = 16;
                txtCR.TextColor = Color.Black;
                txtCR.BackgroundColor = Color.FromHex("#CEDEED");
                txtCR.HorizontalTextAlignment = TextAlignment.End;
                txtCR.Keyboard = Keyboard.Numeric;
                // Every row's entry calls the same root handlers, and the sender identifies which
                // row's control raised the event.
                txtCR.TextChanged += root.TxtCR_TextChanged;
                txtCR.Focused += root.TxtCR_Focused;
                txtCR.Completed += root.TxtCR_Completed;
                grid.Children.Add(txtCR);

                Grid.SetRow(txtCWh, 0);
                Grid.SetColumn(txtCWh, 2);
                // Edits flow back to WholesaleVol on the item in the same way as the retail entry.
                txtCWh.SetBinding(Entry.TextProperty, "WholesaleVol");
                txtCWh.FontSize = 16;
                txtCWh.TextColor = Color.Black;
                txtCWh.BackgroundColor = Color.FromHex("#CEDEED");
                txtCWh.HorizontalTextAlignment = TextAlignment.End;
                txtCWh.Keyboard = Keyboard.Numeric;
                txtCWh.TextChanged += root.TxtCWh_TextChanged;
                txtCWh.Focused += root.TxtCWh_Focused;
                txtCWh.Completed += root.TxtCWh_Completed;
                grid.Children.Add(txtCWh);

                cell.View = grid;
                return cell;
            }
        }

        private sealed partial class ff
        {
            internal object[] parentValues;
            internal tbDataCollectionView root;
        }
    }
}
