/*
 * A carousel page for an impact-shopper visit with three tabs. The question tab is built in code
 * from stored POS evaluation rows, each row getting a label and a picker of answers. The
 * stick-container tab joins the ticked answers into one string, and the investments tab lists
 * today's investments. The constructor reads today's visit status and locks the delete and save
 * buttons once the call has an end time, then fills POSEvalAnswer and builds the question panel.
 * Saving matches each row to its picker through StyleId, counts unanswered questions, and writes
 * through objPOSVM only when none remain.
 */
using TORVANEX;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.ViewModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RalbeTo.Xaml
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class tbImpactShoper : CarouselPage
	{
		/// <summary>
		/// View model shared by Bind, selected1 and CCSave_Clicked; they read its
		/// listPOSEvaluation, listAnsw and listStickAnsw, so those lists must be fetched before the
		/// handlers run.
		/// </summary>
		POSStatusViewModel objPOSVM;
		ConfigViewModel confVM;
        IList<Config> lconf = new List<Config>();
        /// <summary>
        /// Holds the last ID built by GenerateNO; if no config row is found it keeps its previous
        /// value and that is returned.
        /// </summary>
        string strNextPOSId = "";
        public bool backstatus;
        public ObservableCollection<ListAnswer> listAnsw = new ObservableCollection<ListAnswer>();
        public ObservableCollection<ListAnswer> listStickContAnsw;
        public ObservableCollection<ListQuestion> listQues = new ObservableCollection<ListQuestion>();
        public ObservableCollection<ListQuestion> listQuesFromDB = new ObservableCollection<ListQuestion>();
        /// <summary>
        /// Rows written by CCSave_Clicked: the evaluation rows followed by the stick container
        /// rows, added once by itemsetup.
        /// </summary>
        public ObservableCollection<ListPOSEvaluation> POSEvalAnswer = new ObservableCollection<ListPOSEvaluation>();
        public ObservableCollection<ListPOSEvaluation> POSEvalAnswer1 = new ObservableCollection<ListPOSEvaluation>();
        private ObservableCollection<ListPOSEvaluation> tempEval = new ObservableCollection<ListPOSEvaluation>();
        public ObservableCollection<ListAnswer> valueList = new ObservableCollection<ListAnswer>();
        private string stickAnswer = "";
        int index;
		public bool firsttrigger;
        CustomerVisitViewModel CustVisitVM;
        DateTime callstart;
        DateTime callend;
        InvestmentsViewModel vm;
        InvestmentsViewModel vm2;
        /// <summary>
        /// Container of the generated labels and pickers; CCSave_Clicked finds pickers by StyleId
        /// among its children, so it must be the instance Bind added to questionlist.
        /// </summary>
        private StackLayout panel = new StackLayout();
        public ObservableCollection<InvestmentTypesSummary> invsummary = new ObservableCollection<InvestmentTypesSummary>();
        public ObservableCollection<InvestmentTypesSummary> invsummaryTest = new ObservableCollection<InvestmentTypesSummary>();
        public ObservableCollection<InvestmentTypesSummary> invsummarymiddle = new ObservableCollection<InvestmentTypesSummary>();
        public ObservableCollection<InvestmentTypesSummary> invsummaryLast = new ObservableCollection<InvestmentTypesSummary>();
        public ObservableCollection<InvestmentTypesSummary> invsummaryNextPage = new ObservableCollection<InvestmentTypesSummary>();
        public ObservableCollection<ListSupplier> SupplierListBind = new ObservableCollection<ListSupplier>();
        public ObservableCollection<ListSupplier> SupplierListBind2 = new ObservableCollection<ListSupplier>();
        private string strNextInvestmentId = "";
        public List<ListStickAnswer> selectedlist = new List<ListStickAnswer>();

		public tbImpactShoper()
		{
			InitializeComponent ();
			lstStickContainers.ItemTemplate = CreateAnswerTemplate();
			lstinvestments.ItemTemplate = new DataTemplate(LoadDataTemplate);
			InvSupSummary.ItemTemplate = new DataTemplate(LoadSupplierTemplate);

            // For an unplanned visit the investments tab is dropped and the question tab is shown.
            if (Common.flgunplanned)
            {
                this.Children.Remove(tbInvestments);
                this.CurrentPage = tbShoperQuestion;
            }

			backstatus = true;
			confVM = new ConfigViewModel ();
			objPOSVM = new POSStatusViewModel();
			listStickContAnsw = new ObservableCollection<ListAnswer>();
            CustVisitVM = new CustomerVisitViewModel();
			CustVisitVM.getTodayStatus(Common.intCustomerId);
			if (CustVisitVM.listCustomerVisitStatus.Count > 0)
			{
				// Each status row overwrites both times, so the last row wins.
				foreach (var li in CustVisitVM.listCustomerVisitStatus)
				{
					callstart = li.CallStartDateTime.Value;
					callend = li.CallEndDateTime.Value;
				}
			}
          
	        // With no status rows callend stays DateTime.MinValue and the page stays editable; an
	        // ended call makes delete and both saves inactive and dimmed.
	        if (callend != DateTime.MinValue)
			   {
				ImpShprDlt.IsEnabled = false;
				ImpShprDlt.Opacity = 0.3;
				CCSave.IsEnabled = false;
				CCSave.Opacity = 0.3;
				btnSave.IsEnabled = false;
				btnSave.Opacity = 0.3;
			   }

            // listStickAnsw is cleared before the stick answers are fetched; selected1 later reads
            // the Selected flags from that list.
            objPOSVM.listStickAnsw.Clear();
			lstStickContainers.ItemsSource = objPOSVM.getStickAnswer();

            itemsetup();
            Bind();
		    // The remark box shows the remark of the last evaluation row.
		    objPOSVM.getPOSEvaluation();
			if (objPOSVM.listPOSEvaluation.Count > 0)
			{
				foreach (var li in objPOSVM.listPOSEvaluation)
				{
					txtBxRemark.Text = li.remark;
				}
			}
            ///Investment Bits
            vm = new InvestmentsViewModel();
            vm2 = new InvestmentsViewModel();
            // Suppliers come from the first vm, which BindItems then replaces with a new instance.
            SupplierListBind2 = vm.getSupplierList();
            BindItems();
            // Removing a child can change the current page, so the question tab is selected again
            // afterwards.
            this.Children.Remove(tbInvestmentsummary);
            this.CurrentPage = tbShoperQuestion;

        }
        /// <summary>
        /// Appends without clearing, so a second call would add every row twice.
        /// </summary>
        public void itemsetup()
        {
            ObservableCollection<ListPOSEvaluation> a = objPOSVM.getPOSEvaluation();
            ObservableCollection<ListPOSEvaluation> b = objPOSVM.getStickContainerEvaluation();
            for (int i = 0; i < a.Count; i++)
            {
                POSEvalAnswer.Add(a[i]);
            }
            for (int i = 0; i < b.Count; i++)
            {
                POSEvalAnswer.Add(b[i]);
            }
        }
        private void Bind()
		{
			// Margins for the labels and pickers, despite the names.
			var font1 = new Thickness(5, 0, 50, 0);
			var font2 = new Thickness(5, 0, 0, 15);
			questionlist.Children.Clear();
			panel = new StackLayout();
			objPOSVM.getPOSEvaluation();
			objPOSVM.getAnswer();
			try
			{
				for (int i = 0; i < objPOSVM.listPOSEvaluation.Count; i++)
				{
					Label l = new Label();
					// StyleId is QuestionId plus "lbl" for the label and plus "anslistp" for the
					// picker; CCSave_Clicked relies on both suffixes.
					l.StyleId = objPOSVM.listPOSEvaluation[i].QuestionId.ToString() + "lbl";
					l.Text = (i + 1).ToString() + "." + objPOSVM.listPOSEvaluation[i].QuestionName + "?";
					l.Margin = font1;
					l.FontSize = 18;
					l.TextColor = Color.White;
					l.LineBreakMode = LineBreakMode.WordWrap;
					panel.Children.Add(l);

					Picker p = new Picker();
					p.StyleId = objPOSVM.listPOSEvaluation[i].QuestionId.ToString() + "anslistp";
					p.BackgroundColor = Color.FromHex("#cedeed");
					// Picker items follow the order of the answer list, which CCSave_Clicked later
					// indexes with SelectedIndex.
					listAnsw = objPOSVM.getAnswer();
					for (int j = 0; j < listAnsw.Count; j++)
					{
						p.Items.Add(listAnsw[j].Ans);
					}
					// Index 0 is the default, and a stored answer is mapped to a fixed position;
					// for example a stored "No" selects index 2, so the answer list is expected in
					// that order.
					p.SelectedIndex = 0;
					if (objPOSVM.listPOSEvaluation[i].Answer == "Yes")
						p.SelectedIndex = 1;
					else if (objPOSVM.listPOSEvaluation[i].Answer == "No")
						p.SelectedIndex = 2;
					else if (objPOSVM.listPOSEvaluation[i].Answer == "Material Needed")
						p.SelectedIndex = 3;
					else if (objPOSVM.listPOSEvaluation[i].Answer == "Placement Needs Improvement")
						p.SelectedIndex = 4;

					p.Margin = font2;
					p.TextColor = Color.Black;
					panel.Children.Add(p);
				}
				questionlist.Children.Add(panel);
			}
			catch (Exception exc)
			{
			}
        }
        /// <summary>
        /// Joins the Ans of every selected stick answer with ", ", so ticks on "A" and "B" give "A,
        /// B"; with nothing ticked it returns "Select One", which CCSave_Clicked counts as
        /// unanswered.
        /// </summary>
        private string selected1()
        {
            selectedlist = objPOSVM.listStickAnsw.Where(x => x.Selected).ToList();
            string optionsChoosen = String.Empty;
            for (int i = 0; i < selectedlist.Count; i++)
            {
                ListStickAnswer li = selectedlist[i];
                optionsChoosen += li.Ans;
                if (i != selectedlist.Count - 1)
                {
                    optionsChoosen += ", ";
                }
            }
            if (optionsChoosen == String.Empty)
            {
                optionsChoosen = "Select One";
            }
            return optionsChoosen;
        }
        /// <summary>
        /// Always returns true, so the platform never navigates back by itself. Leaving happens
        /// only after OK, by clearing the answers and opening the page afresh.
        /// </summary>
        protected override bool OnBackButtonPressed()
		{
			try
			{
				// The dialog is awaited inside the posted action, so the method returns before the
				// user answers.
				Device.BeginInvokeOnMainThread(async () => {
					var answer = await DisplayAlert("Warning", "Data will be lost enter OK to Continue", "OK", "Cancel");
					try
					{
						if (answer)
						{
							POSEvalAnswer.Clear();
                            Common.chkDeleteStickContainer = true;
							this.Navigation.PushModalAsync(new Xaml.tbImpactShoper());
						}
					}
					catch (Exception ex)
					{

					}
				});
			}
			catch { }
			return true;
		}
		/// <summary>
		/// Builds PosPrefix, trimmed UserId and NextPOSId for each config row, asking the view
		/// model to update NextPOSId once per row; with several rows the last one wins. The
		/// missing-config alert is not awaited.
		/// </summary>
		public String GenerateNO()
		{
			try
			{
				string userId1 = Common.UserId;
				lconf = confVM.getDetailsFromConfig(userId1);

				if (lconf.Count == 0)
				{
					DisplayAlert("", "Configuration required", "Ok");
				}

				foreach (Config conf in lconf)
				{
					strNextPOSId = conf.PosPrefix.ToString().Trim() + Common.UserId.Trim() + conf.NextPOSId.ToString();
					objPOSVM.updateNextPOSID("NextPOSId");
				}
			}
			catch (Exception exc)
			{
				DisplayAlert("Error in Configuation table ", exc.Message, "Ok");
			}
			return strNextPOSId;
		}
		private void CCSave_Clicked(object sender, EventArgs e)
		{
            // This local hides the stickAnswer field, and the field is never set here.
            string stickAnswer = selected1();
            int count = 0;
			string qno1 = "";
			// picker and qno1 carry over to the next row when a row finds no match; an unmatched
			// first row keeps this blank picker, whose SelectedIndex of -1 makes the list lookup
			// throw into the catch below.
			Picker picker = new Picker();

			Device.BeginInvokeOnMainThread(() =>
			{
				try
				{
					// Start and end of the evaluation get the same moment.
					Common.posEvalEndDateTime = DateTime.Now;
					Common.posEvalStartDateTime = DateTime.Now;
					foreach (ListPOSEvaluation li in POSEvalAnswer)
					{
						// GenerateNO runs once per row, so each row takes its own ID.
						li.POSId = GenerateNO();
						foreach (View v in panel.Children)
						{
							if (v.StyleId == li.QuestionId + "lbl")
							{
								v.StyleId.ToCharArray();
								// Splitting on 'l' leaves the QuestionId in front, for example
								// "12lbl" gives "12", "b" and an empty string.
								string[] arr1 = v.StyleId.Split('l');
								qno1 = arr1[0];
							}
						}

						foreach (View v in panel.Children)
						{
							if (v.StyleId == li.QuestionId + "anslistp")
							{
								picker = (Picker)v;
							}
						}
						if (li.QuestionId.ToString() == qno1)
						{
							// Question 2 is the stick container question; it takes its answer from
							// selected1 instead of a picker.
							if (li.QuestionId.ToString() != "2")
							{
								// Looks up the answer by picker position, so the picker items must
								// be in the same order as listAnsw.
								li.Answer = objPOSVM.listAnsw[picker.SelectedIndex].Ans;
								if (li.Answer == "Select One")
								{
									count = count + 1;
								}
							}
							
						}


						if (li.QuestionId.ToString() == "2")
						{
                            if (stickAnswer == "Select One" || stickAnswer == "")
                            {
								count = count + 1;
							}
							else
							{
								li.Answer = stickAnswer;
								if (li.Answer.Trim() == "")
								{
									count = count + 1;
								}
							}
						}

						li.remark = txtBxRemark.Text;
						li.StartDateTime = Common.posEvalStartDateTime;
						li.EndDateTime = Common.posEvalEndDateTime;
					}
					// Any unanswered question blocks the whole save; nothing is written and only
					// the alert is shown.
					if (count > 0)
					{
						DisplayAlert("", "Evaluation not completed", "Ok");
					}
					if (count == 0)
					{

                        objPOSVM.manipulateData(POSEvalAnswer);
						// Visit details are updated only when manipulateData set
						// Common.isImpactSaved, planned and unplanned visits going through
						// different calls.
						if (Common.isImpactSaved && !Common.flgunplanned)
						{
							objPOSVM.updateVisitDetailAfterImpact();
						}
						if (Common.isImpactSaved && Common.flgunplanned)
						{
                            objPOSVM.updateUnplannedVisitDetailAfterImpact();
						}
						// Common.chkUpdated only picks the message; an unplanned visit then goes
						// back to CustomerMenu as the new main page.
						if (Common.chkUpdated == true)
						{
							DisplayAlert("", "Successfully Updated", "Ok");
                            if (Common.flgunplanned)
                            {
                                App.Current.MainPage = new CustomerMenu();
                            }
						}
						else
						{
							DisplayAlert("", "Successfully Completed", "Ok");
                            if (Common.flgunplanned)
                            {
                                App.Current.MainPage = new CustomerMenu();
                            }
						}
					}
				}
				catch (Exception exc)
				{
					DisplayAlert("", exc.Message, "Ok");
				}
			});
		}
		/// <summary>
		/// Deletes both the questionnaire and the stick container evaluations after confirmation,
		/// then opens the page afresh.
		/// </summary>
		private void ImpShprDlt_Clicked(object sender, EventArgs e)
		{
			try
			{
				Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					var answer = await DisplayAlert("Alert!",
						"Do you want to Delete the selected Impact Shopper?", "OK", "Cancel");
					if (answer)
					{
						// Flag and cleared list are set before the fresh page is pushed, as in the
						// back-button path.
						Common.chkDeleteStickContainer = true;
						POSEvalAnswer.Clear();
						objPOSVM.deletePOSEvaluating();
						objPOSVM.deleteStickContainers();

						this.Navigation.PushModalAsync(new Xaml.tbImpactShoper());
					}
				}
				catch (Exception exc)
				{
				}
			});
			}
			catch (Exception ex)
			{
				DisplayAlert(ex.Message, "", "Ok");
			}
		}

        /// <summary>
        /// Each tap handler only switches the visible carousel tab.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            this.CurrentPage = tbStickCnt;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            this.CurrentPage = tbShoperQuestion;
        }

        private void txtBxRemark_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text with a character outside the allowed set, such as "ok%", is cleared after an
            // alert. Text over 100 characters is kept, and only focus is dropped.
            if (txtBxRemark.Text != "" && txtBxRemark.Text != null)
            {
                string strRegex = @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$";
                Regex re = new Regex(strRegex);

                if (!(re.IsMatch(txtBxRemark.Text)))
                {
                    DisplayAlert("Alert", "Invalid Remark", "OK");
                    this.txtBxRemark.Text = string.Empty;
                }

                else if (txtBxRemark.Text.Length > 100)
                {
                    txtBxRemark.Unfocus();
                }
            }            
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            this.CurrentPage = tbStickCnt;
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
        }


        private void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            this.CurrentPage = tbInvestments;
        }

        /// <summary>
        /// Records the investment start time, reloads today's investments into a new view model,
        /// and binds the list only when it has items, else alerts.
        /// </summary>
        public void BindItems()
        {
            try
            {
                Common.InvStartDateTime = DateTime.Now;
                vm = new InvestmentsViewModel();
                vm.getitemss.Clear();
                vm.getTodayInvestments();
                
                if (vm.getitemss.Count > 0)
                {
                    lstinvestments.ItemsSource = vm.getitemss;
                }
                else
                {
                    DisplayAlert("", "No Item Available", "Ok");
                }
            }
            catch (Exception exc)
            {
                DisplayAlert("", exc.Message, "Ok");
            }

        }
    }
}
