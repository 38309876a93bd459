/*
 * Builds three data templates for list rows that share one layout: a white label in a star-width
 * first column and a switch in an auto-width second column. The label binds to a different
 * property in each template, and the switch always binds to "Selected". Each template holds a
 * factory lambda, so every row gets its own new controls and nothing is shared between rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xuni.Forms.Core;
using Xuni.Forms.Input;

namespace RalbeTo.Xaml
{
    public partial class tbDataCollectionView : CarouselPage
    {

		/// <returns>The data template.</returns>
		private DataTemplate LoadDataTemplate()
		{
			// The lambda runs once for each row that is created, and its controls bind to that
			// row's item through the cell's inherited binding context.
			var template = new DataTemplate(() =>
			{
                var cellView = new ViewCell { Height = 60 };
                Grid mainLayout = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                // The star column takes whatever width the auto column leaves after sizing the
                // switch, so a long label gets less room while the switch keeps its size.
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                StackLayout detailsLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                Label Name = new Label { TextColor = Color.White };
                // The binding path is a string checked only at runtime, so a misspelled or missing
                // property leaves the label empty instead of raising an error.
                Name.SetBinding(Label.TextProperty, "AuthorityAssest");

                detailsLayout.Children.Add(Name);
                mainLayout.Children.Add(detailsLayout);

                Switch Selected = new Switch();
                // IsToggled binds two-way by default, so flipping the switch writes the new value
                // back to the item's Selected property.
                Selected.SetBinding(Switch.IsToggledProperty, "Selected");
                // Without this call the switch stays in column 0 and sits on top of the label.
                Grid.SetColumn(Selected, 1);
                mainLayout.Children.Add(Selected);

                cellView.View = mainLayout;

                return cellView;
			});

			return template;
		}

		private DataTemplate LoadDataTemplate1()
		{
			// Same row layout as LoadDataTemplate; only the label's binding path differs.
			var template = new DataTemplate(() =>
			{
                var cellView = new ViewCell { Height = 60 };
                Grid mainLayout = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                StackLayout detailsLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                Label Name = new Label{ TextColor = Color.White };
                Name.SetBinding(Label.TextProperty, "Language");

                detailsLayout.Children.Add(Name);
                mainLayout.Children.Add(detailsLayout);

                Switch Selected = new Switch();
                Selected.SetBinding(Switch.IsToggledProperty, "Selected");
                Grid.SetColumn(Selected, 1);
                mainLayout.Children.Add(Selected);

                cellView.View = mainLayout;

                return cellView;
			});

			return template;
		}

		private DataTemplate LoadDataTemplate2()
		{
			// Third copy of the row layout, with the label bound to SmokingSol.
			var template = new DataTemplate(() =>
			{
                var cellView = new ViewCell { Height = 60 };
                Grid mainLayout = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                StackLayout detailsLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                Label Name = new Label { TextColor = Color.White };
                Name.SetBinding(Label.TextProperty, "SmokingSol");

                detailsLayout.Children.Add(Name);
                mainLayout.Children.Add(detailsLayout);

                Switch Selected = new Switch();
                Selected.SetBinding(Switch.IsToggledProperty, "Selected");
                Grid.SetColumn(Selected, 1);
                mainLayout.Children.Add(Selected);

                cellView.View = mainLayout;

                return cellView;
			});

			// Each call creates a new template instance.
			return template;
		}

    }
}
