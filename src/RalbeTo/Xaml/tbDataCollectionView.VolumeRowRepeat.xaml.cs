/*
 * Builds the row template for a list of volume items: a 50-unit-high cell whose three-column grid
 * holds a label for the item code and two numeric entry boxes bound to the retail and wholesale
 * volumes. Both entries are registered by name in a scope on the cell. Their text, focus and
 * completion events go to handlers on root. Each call returns a new cell, so every row gets its
 * own controls.
 */
#pragma warning disable 1591

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RalbeTo.Xaml {
	public partial class tbDataCollectionView : CarouselPage {
		
		private sealed partial class ff {
			
			internal object LoadDataTemplate() {
				ViewCell cell = new ViewCell();
				Grid grid = new Grid();
				Label itemCodeLabel = new Label();
				Entry txtbxR = new Entry();
				Entry txtbxW1 = new Entry();
				Color entryBackground = Color.FromRgb(206, 222, 237);

				NameScope nameScope = new NameScope();
				// The scope is attached to the cell before the names are registered, and each cell
				// gets its own scope, so the same two names can repeat across rows without
				// clashing.
				NameScope.SetNameScope(cell, nameScope);
				((INameScope)nameScope).RegisterName("txtbxR", txtbxR);
				((INameScope)nameScope).RegisterName("txtbxW1", txtbxW1);

				cell.Height = 50;
				grid.Margin = new Thickness(0, 0, 0, 10);
				// Star widths of 30, 35 and 35 split the row in proportion, so a row 300 units
				// wide gives columns of 90, 105 and 105.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });

				Grid.SetRow(itemCodeLabel, 0);
				Grid.SetColumn(itemCodeLabel, 0);
				// The binding paths are resolved against the cell's binding context, which is the
				// item shown in the row.
				itemCodeLabel.SetBinding(Label.TextProperty, "ERPItemCode");
				itemCodeLabel.FontSize = 16;
				itemCodeLabel.TextColor = Color.White;
				grid.Children.Add(itemCodeLabel);

				Grid.SetRow(txtbxR, 0);
				Grid.SetColumn(txtbxR, 1);
				txtbxR.SetBinding(Entry.TextProperty, "RetailVol");
				txtbxR.FontSize = 16;
				txtbxR.TextColor = Color.Black;
				txtbxR.BackgroundColor = entryBackground;
				txtbxR.HorizontalTextAlignment = TextAlignment.Center;
				txtbxR.Keyboard = Keyboard.Numeric;
				txtbxR.TextChanged += root.txtbxR_TextChanged_1;
				txtbxR.Focused += root.txtbxR_Focused_1;
				txtbxR.Completed += root.txtbxR_Completed;
				grid.Children.Add(txtbxR);

				Grid.SetRow(txtbxW1, 0);
				Grid.SetColumn(txtbxW1, 2);
				txtbxW1.SetBinding(Entry.TextProperty, "WholesaleVol");
				txtbxW1.FontSize = 16;
				txtbxW1.TextColor = Color.Black;
				txtbxW1.BackgroundColor = entryBackground;
				txtbxW1.HorizontalTextAlignment = TextAlignment.Center;
				txtbxW1.Keyboard = Keyboard.Numeric;
				txtbxW1.TextChanged += root.txtbxW1_TextChanged;
				txtbxW1.Focused += root.txtbxW1_Focused_1;
				txtbxW1.Completed += root.txtbxW1_Completed;
				grid.Children.Add(txtbxW1);

				cell.View = grid;
				return cell;
			}
		}
	}
}
#pragma warning restore 1591
