/*
 * Confirms and deletes a remark row from the survey's activity list, confirms exit back to the
 * customer menu, and builds the row template whose transparent image button binds its whole row
 * item as the command parameter.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.NetworkInformation;
using RalbeTo.ViewModel;
using Xuni.Forms.Input;
using RalbeTo.Xaml;
namespace RalbeTo.Xaml
{
	public partial class cntOpenning : CarouselPage
	{
		async public void deleteTaskButton_Click_2(object sender, EventArgs e)
		{
			if (await DisplayAlert("Delete", "Do you want to delete this remark?", "Yes", "No"))
			{
				// The button's BindingContext is the row item it was templated for.
				ListSelectedActivities lti = (sender as Button).BindingContext as ListSelectedActivities;

				//Delete remark
				objSurvey3.listOutletWiseActivity1.Remove(lti);
				// Runs after the item is removed from the list, passing that item's date.
				objSurvey3.updateDeleteFlag(lti.Date);
			}
		}

		async private void btnExit_Clicked(object sender, System.EventArgs e)
		{
			if (await DisplayAlert("Opening", "Do you really want to exit?", "Yes", "No"))
			{
				System.GC.Collect();
				// Replacing MainPage leaves this page behind as the application's root.
				Application.Current.MainPage = new CustomerMenu();
			}
		}

		DataTemplate deleteTaskTemplate()
		{
			return new DataTemplate(() =>
			{
				Button deleteTaskButton = new Button
				{
					Image = "Resources/Drawable/deleteBlack.png",
					BackgroundColor = Color.Transparent,
					BorderWidth = 0,
					BorderColor = Color.Transparent
				};
				// "." binds the entire row item rather than one of its properties.
				deleteTaskButton.SetBinding(Button.CommandParameterProperty, ".");
				deleteTaskButton.Clicked += deleteTaskButton_Click_1;
				return new ContentView
				{
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
					Content = deleteTaskButton
				};
			});
		}
	}
}
