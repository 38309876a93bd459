/*
 * Builds the row template for an activity list. Each row is a ViewCell whose grid shows the item's
 * Activity text beside a checkbox bound two ways: IsChecked to chkStatus and ClassId to chkId.
 * Checking a box calls the page's chkActivity_Checked handler.
 */
using Xamarin.Forms;
using Plugin.Battery.Abstractions;
using Xamarin.Forms.Xaml;
using Plugin.Battery;
using Xuni.Forms.Core;
using Xuni.Forms.Input;

namespace RalbeTo.Xaml
{
    public partial class tbEvaluation : CarouselPage
    {
        #region chkActivity_Checked
        delegate void Del(string str);
        #endregion

        private DataTemplate CreateActivityTemplate()
        {
            // The factory runs once for each row, so every row gets its own grid, label and
            // checkbox.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Margin = new Thickness(0, 0, 0, 0) };
                // The star widths 80 and 20 give the label four fifths of the row and the checkbox
                // one fifth.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

                var lblActivity = new Label();
                Grid.SetColumn(lblActivity, 0);
                lblActivity.SetBinding(Label.TextProperty, "Activity");
                lblActivity.FontSize = 18;
                lblActivity.TextColor = Color.White;
                lblActivity.Margin = new Thickness(10, 0, 0, 0);
                grid.Children.Add(lblActivity);

                var chkActivity = new XuniCheckBox();
                Grid.SetColumn(chkActivity, 1);
                chkActivity.BackgroundColor = Color.FromHex("#CEDEED");
                chkActivity.SetBinding(XuniCheckBox.IsCheckedProperty, "chkStatus");
                chkActivity.HorizontalOptions = LayoutOptions.Start;
                chkActivity.VerticalOptions = LayoutOptions.Start;
                chkActivity.Checked += chkActivity_Checked;
                // Binding ClassId lets code that receives this checkbox read its row's chkId.
                chkActivity.SetBinding(Element.ClassIdProperty, "chkId");
                grid.Children.Add(chkActivity);

                // Height 40 is the row's fixed height.
                return new ViewCell { Height = 40, View = grid };
            });
        }
    }
}
