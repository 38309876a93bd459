/*
 * Holds this carousel page's command properties and builds list-row templates: each template
 * property passes a binding path to the shared factory, which produces a row whose label shows
 * that bound property and whose switch is bound to the item's Selected value, so bound items
 * should expose both.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xuni.Forms.Core;
using Xuni.Forms.Input;
using System.Diagnostics;
using System.Dynamic;


using Plugin.DeviceInfo;
using Plugin.Media;

namespace RalbeTo.Xaml
{
	public partial class tbDataCollectionView : CarouselPage
	{

        public Command cmdForAllShelfImages { get; set; }

        public Command cmdForEmptySpaces { get; set; }

        public Command cmdForOtherProductShelfImages { get; set; }

        public Command cmdDataTemplateLabelTapped { get; set; }

        private DataTemplate OtherProductTemplate
        {
            // Each read builds a new template, with the label bound to OtherProduct.
            get { return CreateSelectionTemplate("OtherProduct"); }
        }

        private DataTemplate ProductHandleTemplate
        {
            get { return CreateSelectionTemplate("ProductHandle"); }
        }

        private DataTemplate OtherProductSelectionTemplate
        {
            // Uses the same binding path as OtherProductTemplate, so both produce identical rows.
            get { return CreateSelectionTemplate("OtherProduct"); }
        }

        // A row with a white label on the left and a switch bound to "Selected" on the right.
        private static DataTemplate CreateSelectionTemplate(string textPath)
        {
            // The lambda runs once per created cell, so every row gets its own grid, label and
            // switch.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 10)
                };
                // The star column takes whatever width the Auto column leaves after sizing to the
                // switch, which keeps the switch at the right edge.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var label = new Label
                {
                    TextColor = Color.White
                };
                label.SetBinding(Label.TextProperty, textPath);

                // The stack's CenterAndExpand centers the label vertically in the row.
                var stack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                stack.Children.Add(label);
                grid.Children.Add(stack);

                var selectedSwitch = new Xamarin.Forms.Switch();
                // Switch.IsToggled binds two-way by default, so flipping the switch writes back to
                // Selected.
                selectedSwitch.SetBinding(Xamarin.Forms.Switch.IsToggledProperty, "Selected");
                Grid.SetColumn(selectedSwitch, 1);
                grid.Children.Add(selectedSwitch);

                return new ViewCell
                {
                    Height = 60,
                    View = grid
                };
            });
        }

    }
}
