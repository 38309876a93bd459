/*
 * Records a day's visit status, a reason plus a remark, for the current user on the transaction
 * date. Construction runs bind, which fills the reason picker and, if a status already exists for
 * today's group, shows its reason and remark and disables saving. Saving builds a VisitStatus
 * whose ID comes from GenerateNO, hands the collection to the view model and then replaces the
 * main page with a menu. Every remark change is checked against a character pattern.
 */
using TORVANEX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalbeTo.Xaml
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class cntVisitStatus : ContentPage
	{
		public System.Collections.ObjectModel.ObservableCollection<VisitStatus> visit;
		Sqo.Transactions.ITransaction transaction;
		VisitStatusViewModel visitVM;
		IList<Config> lconf = new List<Config>();
		ConfigViewModel confVM;
		public ListReason getcursta;
		public String RasonName { get; private set; }
		public Int32 ReasonID { get; private set; }
		/// <summary>
		/// bind sets this true on entry and false only after loading succeeds, so it stays true if
		/// loading throws.
		/// </summary>
		public bool backStatus;
		public string visitdetail;
		string strNextVisitId;
		public cntVisitStatus()
		{
			InitializeComponent();
			getcursta = new ListReason();
			visitVM = new VisitStatusViewModel();
			bind();
			
		}
		public void bind()
		{
			backStatus = true;
			visitVM = new VisitStatusViewModel();
			visit = new System.Collections.ObjectModel.ObservableCollection<VisitStatus>();
			confVM = new ConfigViewModel();
			try
			{
				txtRemark.Text = "";
				visitVM.listReason.Clear();
				cmbStatusList.ItemsSource = visitVM.getReason();
				cmbStatusList.SelectedIndex = 0;
				// A positive count from checkStatusToday means a status was already saved for the
				// group of Common.strTransactionDate.
				Int32 value = visitVM.checkStatusToday(visitVM.getCurrentGroupId(Convert.ToDateTime(Common.strTransactionDate).Date));
				if (value > 0)
				{
					visit = visitVM.getTodayStatus(visitVM.getCurrentGroupId(Convert.ToDateTime(Common.strTransactionDate).Date));
					if (visitVM.listVisitStatus.Count > 0)
					{
						foreach (var vsta in visit)
						{
							// The picker index is used directly as the ReasonId, so the reason
							// list order must match the stored IDs; with several records the last
							// one's values remain.
							cmbStatusList.SelectedIndex = vsta.ReasonId;
							txtRemark.Text = vsta.Remark;
						}
					}
					btnSave.IsEnabled = false;
					btnSave.Opacity = 0.3;
				}
				backStatus = false;
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
		}

		void btnSave_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Index 0 counts as no reason chosen.
				if (cmbStatusList.SelectedIndex == 0)
				{
					DisplayAlert("", "Please select a reason", "Ok");
					return;
				}
				VisitStatus objVS = new VisitStatus();
				objVS.VisitId = GenerateNO();
				objVS.GroupId = visitVM.getCurrentGroupId(Convert.ToDateTime(Common.strTransactionDate).Date);
				objVS.Date = Convert.ToDateTime(Common.strTransactionDate).Date;
				objVS.UserId = Common.UserId;
				objVS.ReasonId = cmbStatusList.SelectedIndex;
				objVS.Remark = txtRemark.Text;
				objVS.ZENVAROAccId = Common.ZENVAROAccId;
				// The record is added only once a reason has been chosen.
				visit.Add(objVS);
				visitVM.manipulateData(visit);
				// Common.chkUpdated only changes the message; both branches open MenuPage.
				if (Common.chkUpdated == false)
				{
					DisplayAlert("", "Successfully Completed", "Ok");
					Application.Current.MainPage = new MenuPage();
				}
				else
				{
					DisplayAlert("", "Successfully Updated", "Ok");
					Application.Current.MainPage = new MenuPage();
				}
			}
			catch (Exception ex)
			{

			}
		}

		protected override bool OnBackButtonPressed()
		{
			try
			{
				// The prompt runs asynchronously while true is returned at once, which cancels the
				// default back action; navigation happens only on Yes and selects the menu's
				// second tab.
				Device.BeginInvokeOnMainThread(async () =>
				{
					var result = await DisplayAlert("Non-Coverage Status", "Do you really want to exit?", "Yes", "No");
					if (result)
					{
						var master = new MenuPage();
						var tabsInOrder = master.Children.ToList();
						Application.Current.MainPage = master;
						master.CurrentPage = tabsInOrder[1];
					}
				});
			}
			catch
			{
			}

			return true;
		}
		public string GenerateNO()
		{
			try
			{
				string stritUserCode = Common.UserId;

				lconf = confVM.getDetailsFromConfig(stritUserCode);
				if (lconf.Count == 0)
				{
					DisplayAlert("", "Configuration required", "Ok");
				}
				foreach (var item in lconf)
				{
					// The ID joins prefix, user ID and next counter, for example "GV", "U7" and 12
					// give "GVU712"; with several config rows the last row wins, and with none the
					// previously held value is returned.
					strNextVisitId = item.GroupVisitPrefix.ToString().Trim() + item.UserId.Trim() + item.NextGroupVisitId;
					visitVM.updateNextVisitStatusID("NextGroupVisitId");
				}
			}
			catch (Exception e)
			{
				DisplayAlert("", "Error in Configuation table", "Ok");

			}
			return strNextVisitId;
		}


		void txtRemark_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
		{

			if (txtRemark.Text != "" && txtRemark.Text != null)
			{			
				// Any character outside letters, digits, space and the listed punctuation clears
				// the whole remark.
				if (!new Regex("^[a-zA-Z0-9_\\-/.,()@#$&+?!;:'\"* ]*$").IsMatch(txtRemark.Text.ToString()))
				{
					DisplayAlert("Alert", "Invalid Remark", "OK");
					txtRemark.Text = string.Empty;
					return;
				}
			}
			// Past 100 characters the field only loses focus; the text is not shortened.
			if (txtRemark.Text.Length > 100)
			{
				txtRemark.Unfocus();
			}
		}
	}
}
