using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
    public partial class tbImpactShoper : CarouselPage
    {
        private static object LoadSupplierTemplate()
        {
            var testcel = new ViewCell { Height = 50 };

            // The bottom margin of 10 sits inside the cell's height of 50 and leaves a gap under
            // each row.
            var grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
            // Star widths split the row 10:40:20:30. On a 360-unit-wide row that gives 36, 144, 72
            // and 108 units.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });

            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            // The name spans columns 0 and 1, which is half of the row's width.
            Grid.SetColumnSpan(nameLabel, 2);
            nameLabel.SetBinding(Label.TextProperty, "investmentname");
            nameLabel.FontSize = 18;
            nameLabel.TextColor = Color.White;
            nameLabel.Margin = new Thickness(10, 0, 0, 0);
            grid.Children.Add(nameLabel);

            var statusLabel = new Label();
            Grid.SetRow(statusLabel, 0);
            Grid.SetColumn(statusLabel, 2);
            // The status label and the picker both sit in columns 2 and 3. LabelVisible and
            // editableO decide which of them shows.
            Grid.SetColumnSpan(statusLabel, 2);
            statusLabel.Text = "IN PROGRESS";
            statusLabel.FontSize = 18;
            statusLabel.TextColor = Color.Yellow;
            statusLabel.Margin = new Thickness(10, 0, 0, 0);
            statusLabel.SetBinding(VisualElement.IsVisibleProperty, "LabelVisible");
            grid.Children.Add(statusLabel);

            var listSupp = new Picker();
            listSupp.SetBinding(VisualElement.IsVisibleProperty, "editableO");
            Grid.SetRow(listSupp, 0);
            Grid.SetColumn(listSupp, 2);
            Grid.SetColumnSpan(listSupp, 2);
            listSupp.VerticalOptions = LayoutOptions.StartAndExpand;
            listSupp.BackgroundColor = Color.FromRgb(206, 222, 237);
            // Each item of SupplierListToPic is shown in the picker by its Supplier property.
            listSupp.ItemDisplayBinding = new Binding("Supplier");
            listSupp.SetBinding(Picker.ItemsSourceProperty, "SupplierListToPic");
            listSupp.SetBinding(Picker.SelectedItemProperty, "ToselectedItem");
            listSupp.SetBinding(Picker.SelectedIndexProperty, "SupplierId");
            listSupp.HorizontalOptions = LayoutOptions.FillAndExpand;
            listSupp.TextColor = Color.Black;
            grid.Children.Add(listSupp);

            testcel.View = grid;
            return testcel;
        }
    }
}
