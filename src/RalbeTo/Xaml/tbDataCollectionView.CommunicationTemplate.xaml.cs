/*
 * Builds a cell template that shows a bound Communic text in white beside a switch bound to
 * Selected, in a two-column grid inside a 60-unit-high view cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {
        private static DataTemplate CreateCommunicTemplate()
        {
            // The factory runs once per cell the template creates, so each row gets its own label,
            // switch and grid.
            return new DataTemplate(() =>
            {
                var communicLabel = new Label { TextColor = Color.White };
                communicLabel.SetBinding(Label.TextProperty, "Communic");

                var labelStack = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                labelStack.Children.Add(communicLabel);

                var selectedSwitch = new Switch();
                selectedSwitch.SetBinding(Switch.IsToggledProperty, "Selected");
                // The switch goes in the Auto-width column; the label stack stays in column 0 and
                // takes the remaining Star width.
                Grid.SetColumn(selectedSwitch, 1);

                var cellGrid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                cellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                cellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                cellGrid.Children.Add(labelStack);
                cellGrid.Children.Add(selectedSwitch);

                return new ViewCell { Height = 60, View = cellGrid };
            });
        }
    }
}
