/*
 * Code-behind for a carousel page of point-of-sale evaluation questions. The constructor loads
 * today's visit status for the current customer and disables b1 and b2 once that call has an end
 * time. It then copies the POS and stick-container evaluations into POSEvalAnswer. Bind rebuilds
 * the questionlist area with a numbered label and an answer picker for each question.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.ViewModel;

using Xuni.Forms.Core;

namespace RalbeTo.Xaml
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntImpactShoper : CarouselPage
	{
		public bool backstatus = true;

        ConfigViewModel confVM;
        POSStatusViewModel objPOSVM;
        CustomerVisitViewModel CustVisitVM;
        public ObservableCollection<ListPOSEvaluation> POSEvalAnswer = new ObservableCollection<ListPOSEvaluation>();
        public ObservableCollection<ListPOSEvaluation> POSEvalAnswer1 = new ObservableCollection<ListPOSEvaluation>();
        StackLayout layout = new StackLayout();
        public ObservableCollection<ListAnswer> listAnsw = new ObservableCollection<ListAnswer>();
        public ObservableCollection<ListAnswer> valueList = new ObservableCollection<ListAnswer>();
        public ObservableCollection<ListAnswer> listStickContAnsw = new ObservableCollection<ListAnswer>();
        /// <summary>
        /// Both stay at the default DateTime when today's status list is empty.
        /// </summary>
        DateTime callstart;
        DateTime callend;
        public cntImpactShoper()
        {
            InitializeComponent();
            confVM = new RalbeTo.ViewModel.ConfigViewModel();
            objPOSVM = new RalbeTo.ViewModel.POSStatusViewModel();
            CustVisitVM = new CustomerVisitViewModel();
            this.CustVisitVM.getTodayStatus(Common.intCustomerId);
            if (this.CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // Each record overwrites the two times, so the last record in the list decides
                // them.
                foreach (CustomerVisitStatus cvs in this.CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = cvs.CallStartDateTime.Value;
                    callend = cvs.CallEndDateTime.Value;
                }
            }
            // The end time is compared against the zero DateTime, so a call with no recorded end
            // keeps both buttons enabled.
            if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
            {
                b1.IsEnabled = false;
                b2.IsEnabled = false;
            }
            itemsetup();
        }

        /// <summary>
        /// POS evaluation entries are appended first and stick-container entries after them, so the
        /// collection keeps that order.
        /// </summary>
        public void itemsetup()
        {
            var temp = objPOSVM.getPOSEvaluation();
            var stick = objPOSVM.getStickContainerEvaluation();
            for (int i = 0; i < temp.Count; i++)
            {
                POSEvalAnswer.Add(temp[i]);
                string ans = POSEvalAnswer[i].Answer;
            }
            for (int i = 0; i < stick.Count; i++) 
            {
                POSEvalAnswer.Add(stick[i]);
                string ans = POSEvalAnswer[i].Answer;
            }
           
        }

        void Bind()
        {
            Thickness optionMarginThickness = new Thickness(5, 0, 0, 15);
            // Clearing first lets Bind run again without stacking a second copy of the questions.
            questionlist.Children.Clear();

            layout = new StackLayout();

            var temp = objPOSVM.getPOSEvaluation();
            var aa = objPOSVM.getAnswer();
            var bb = objPOSVM.getStickContainerEvaluation();
            try
            {
                for (int i = 0; i < objPOSVM.listPOSEvaluation.Count; i++)
                {
                    Label lbl = new Label();
                    // The question id plus a fixed suffix gives each label and picker a distinct
                    // StyleId, so a question's controls can be found by id.
                    lbl.StyleId = objPOSVM.listPOSEvaluation[i].QuestionId.ToString() + "/lbl";
                    // Numbering starts at 1; for example, the third question shows as "3."
                    // followed by its name.
                    lbl.Text = (i + 1).ToString() + "." + objPOSVM.listPOSEvaluation[i].QuestionName;
                    lbl.FontSize = 18;
                    lbl.TextColor = Color.White;

                    layout.Children.Add(lbl);

                    Picker option = new Picker();
                    option.StyleId = objPOSVM.listPOSEvaluation[i].QuestionId.ToString() + "anslistp";
                    option.BackgroundColor = Color.FromHex("#cedeed");
                    
                    // The answer list is fetched again for every question, and every picker gets
                    // the same options in the same order.
                    this.listAnsw = this.objPOSVM.getAnswer();
                    for (int j=0; j < listAnsw.Count; j++)
                    {
                        option.Items.Add(listAnsw[j].Ans);
                    }
                    // A stored answer maps to a fixed picker index: Yes gives 1, No gives 2,
                    // Material Needed gives 3, Placement Needs Improvement gives 4. Any other text
                    // leaves the picker with no item selected.
                    if (objPOSVM.listPOSEvaluation[i].Answer == "Yes")
                    {
                        option.SelectedIndex = 1;
                    }
                    else if (objPOSVM.listPOSEvaluation[i].Answer == "No")
                    {
                        option.SelectedIndex = 2;
                    }
                    else if (objPOSVM.listPOSEvaluation[i].Answer == "Material Needed")
                    {
                        option.SelectedIndex = 3;
                    }
                    else if (objPOSVM.listPOSEvaluation[i].Answer == "Placement Needs Improvement")
                    {
                        option.SelectedIndex = 4;
                    }

                    option.Margin = optionMarginThickness;
                    layout.Children.Add(option);
                }
                // The whole column of questions is added as one child once the loop finishes.
                questionlist.Children.Add(layout);
            }
            catch (Exception err)
            {
            }
        }
	}
}
