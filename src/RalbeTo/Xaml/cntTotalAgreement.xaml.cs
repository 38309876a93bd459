/*
 * Shows a call evaluation questionnaire for the current customer and saves or resets the answers.
 * The constructor copies the questions into CallEvalAnAnswer and has Bind build one label and one
 * answer picker per question inside layout. Each control's StyleId is keyed by QuestionId, so
 * b2_Clicked can find them again, read each choice, stamp IDs and times, and persist the list
 * through the view model. b1_Clicked deletes today's stored answers and rebuilds the form. Bind
 * must run before saving, because saving looks up pickers only in the current layout.
 */
using TORVANEX;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xuni.Forms.Input;
using RalbeTo.ViewModel;
using System.Collections.ObjectModel;
namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntTotalAgreement : ContentPage
    {
        CallEvaluationViewModel objcvm;
        /// <summary>
        /// Answer options reloaded from the view model for each question in Bind; the same list
        /// fills every picker.
        /// </summary>
        public ObservableCollection<ListCallEvaluationAns> listAns = new ObservableCollection<ListCallEvaluationAns>();
        /// <summary>
        /// Question items that saving fills in and passes to manipulateData and
        /// DeletemanipulateData; filled once by itemsetup.
        /// </summary>
        public ObservableCollection<ListCallEvaluation> CallEvalAnAnswer = new ObservableCollection<ListCallEvaluation>();
        private IList<Config> lconf = new List<Config>();
        private string strNextPOSId;
        ConfigViewModel confVM;

        /// <summary>
        /// Holds the generated question controls; Bind replaces it with a new instance, so saving
        /// reads the latest build.
        /// </summary>
        StackLayout layout = new StackLayout();

        CustomerVisitViewModel CustVisitVM;
        /// <summary>
        /// Call start and end times from today's visit status; callend stays default(DateTime) when
        /// there is no status row.
        /// </summary>
        DateTime callstart, callend;

        public cntTotalAgreement()
        {
            InitializeComponent();
            objcvm = new CallEvaluationViewModel();

            confVM = new ConfigViewModel();
            itemsetup();
            Bind();

            CustVisitVM = new CustomerVisitViewModel();
            CustVisitVM.getTodayStatus(Common.intCustomerId);

            // When there are several status rows, the last one's times win; a null
            // CallStartDateTime or CallEndDateTime makes Value throw, and the exception leaves the
            // constructor.
            if (CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                foreach (var item in CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = item.CallStartDateTime.Value;
                    callend = item.CallEndDateTime.Value;
                }
            }

            DateTime dtcallstart = callstart;

            // A recorded call end time means the call is finished, so b1 and b2 are disabled and
            // dimmed to 0.3 opacity.
            if (callend != default(DateTime))
            {
                b1.IsEnabled = false;
                b1.Opacity = 0.3;
                b2.IsEnabled = false;
                b2.Opacity = 0.3;

            }
        }

        /// <summary>
        /// Copies the evaluation questions into CallEvalAnAnswer by index, keeping their stored
        /// Answer values.
        /// </summary>
        public void itemsetup()
        {
            ObservableCollection<ListCallEvaluation> items = objcvm.getCallEvaluation();
            for (int i = 0; i < items.Count; i++)
            {
                CallEvalAnAnswer.Add(items[i]);
                var a = CallEvalAnAnswer[i].Answer;
            }

        }

        /// <summary>
        /// Clears the question area and builds a vertical list of numbered labels and pickers, one
        /// pair per question, from objcvm.listCallEvaluation.
        /// </summary>
        private void Bind()
        {
            var thick = new Thickness(5, 0, 50, 0);
            var thick1 = new Thickness(145, -34, 10, -10);
            var thick2 = new Thickness(240, -35, 20, -10);
            var anstick = new Thickness(5, 0, 0, 15);
            callquestionlist.Children.Clear();
            layout = new StackLayout();
            Color F = Color.FromRgba(120, 57, 64, 145);
            objcvm.getCallEvaluation();
            objcvm.getCallEvaluationAns();





            try
            {
                for (int i = 0; i < objcvm.listCallEvaluation.Count; i++)
                {
                    Label lblQuestion = new Label();
                    lblQuestion.StyleId = objcvm.listCallEvaluation[i].QuestionId + "/lbl";
                    // Numbers questions from one, so the third question "Visited" shows as
                    // "3.Visited?".
                    lblQuestion.Text = (i + 1) + "." + objcvm.listCallEvaluation[i].QuestionName + "?";
                    lblQuestion.FontSize = 18;
                    lblQuestion.TextColor = Color.White;
                    layout.Children.Add(lblQuestion);

                    var childIndex = layout.Children.Count();

                    Picker AnsList = new Picker();
                    // The suffix "anslistp" together with the label's "/lbl" lets saving match
                    // controls to questions by QuestionId.
                    AnsList.StyleId = objcvm.listCallEvaluation[i].QuestionId + "anslistp";
                    listAns = objcvm.getCallEvaluationAns();

                    AnsList.BackgroundColor = Color.FromHex("#cedeed");
                    for (int x = 0; x < listAns.Count; x++)
                    {
                        AnsList.Items.Add(listAns[x].Ans);
                    }

                    // Index 0 is the default, and saving counts it as unanswered when its text is
                    // "Select one"; a stored "No" answer selects index 2 instead.
                    AnsList.SelectedIndex = 0;


                    if (objcvm.listCallEvaluation[i].Answer == "Yes")
                        AnsList.SelectedIndex = 1;
                    else if (objcvm.listCallEvaluation[i].Answer == "No")
                        AnsList.SelectedIndex = 2;
                    else if (objcvm.listCallEvaluation[i].Answer == "Not Applicable")
                        AnsList.SelectedIndex = 3;

                    AnsList.Margin = anstick;
                    AnsList.TextColor = Color.Black;

                    layout.Children.Add(AnsList);
                    var childIndex1 = layout.Children.Count();
                }
                callquestionlist.Children.Add(layout);
                var childIndex2 = callquestionlist.Children.Count();
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Returning true stops the default back navigation; the confirmation runs on the main
        /// thread, and only "Yes" replaces the main page with CustomerMenu.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool answer = await DisplayAlert("Total Agreement", "Do you really want to exit?", "Yes", "No");
                    if (answer)
                    {
                        Application.Current.MainPage = new CustomerMenu();
                    }
                });
            }
            catch
            {

            }


            return true;
        }

        /// <summary>
        /// Builds an evaluation ID from the user's config row as prefix + user ID + next counter,
        /// and advances the stored counter once per row, so with several rows the last one's ID is
        /// returned.
        /// </summary>
        public string GenerateNO()
        {
            try
            {
                var Userid = Common.UserId;

                lconf = confVM.getDetailsFromConfig(Userid);
                // With no config rows the alert is shown, and the method returns whatever ID an
                // earlier call left in strNextPOSId, or null on the first call.
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");

                }
                foreach (Config r in lconf)
                {
                    strNextPOSId = r.CallEvalPrefix.ToString().Trim() + r.UserId.Trim() + r.NextCallEvalId;
                    objcvm.updateNextCALLEvalID("NextCallEvalId");
                }
            }
            catch (Exception ex)
            {
                DisplayAlert(ex.Message, "Error in Configuation table", "Ok");
            }
            return strNextPOSId;
        }

        /// <summary>
        /// Collects every picker choice into CallEvalAnAnswer and saves only when no question is
        /// left at "Select one".
        /// </summary>
        private void b2_Clicked(object sender, EventArgs e)
        {
            int count = 0;
            string qno1 = "";
            Picker picker = new Picker();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Both timestamps come from the clock at click time and are copied onto every
                    // item below.
                    Common.callEvalEndDateTime = DateTime.Now;
                    Common.callEvalStartDateTime = DateTime.Now;


                    foreach (ListCallEvaluation item in CallEvalAnAnswer)
                    {
                        // Each question gets its own call to GenerateNO, so the config counter
                        // advances once per question.
                        item.CalEvalId = GenerateNO();

                        foreach (var word in layout.Children)
                        {
                            if (word.StyleId == item.QuestionId + "/lbl")
                            {

                                char[] spearator = { '/' };
                                word.StyleId.ToCharArray();
                                // Splitting "12/lbl" on '/' gives "12", which is compared below
                                // with the item's QuestionId.
                                String[] strlist = word.StyleId.Split(spearator);
                                qno1 = strlist[0];
                            }

                        }

                        foreach (var child in layout.Children)
                        {

                            if (child.StyleId == item.QuestionId + "anslistp")
                            {
                                picker = (Picker)child;
                            }
                        }
                        

                        if (item.QuestionId.ToString() == qno1)
                        {
                            // The selected index is mapped into objcvm.listAns, which must still
                            // line up with the picker items that Bind added.
                            item.Answer = objcvm.listAns[picker.SelectedIndex].Ans;
                           
                                if (item.Answer == "Select one")
                                {
                                    count = count + 1;
                                }
                            }

                        item.StartDateTime = Common.callEvalStartDateTime;
                        item.EndDateTime = Common.callEvalEndDateTime;
                    }

                    // A single unanswered question blocks the whole save and shows an alert;
                    // nothing is written.
                    if (count > 0)
                    {
                        DisplayAlert("", "Evaluation not completed", "Ok");
                    }
                    else if(count ==0)
                    {
                        objcvm.manipulateData(CallEvalAnAnswer);
                        // The visit record is updated only when the save sets
                        // Common.isTotalAgreementSaved, choosing the unplanned update when
                        // Common.flgunplanned is set.
                        if (Common.isTotalAgreementSaved)
                        {
                            if (!Common.flgunplanned)
                                objcvm.updateVisitDetail();
                            else
                                objcvm.updateUnplannedVisitDetail();
                        }

                        if (Common.chkUpdated)
                        {
                            DisplayAlert("", "Successfully Updated", "Ok");
                        }
                        else
                        {
                            DisplayAlert("", "Successfully Completed", "Ok");
                        }

                        // After a save the page is replaced by CustomerMenu.
                        Application.Current.MainPage = new CustomerMenu();
                    }
                   
                }
                catch (Exception ex)
                {
                    DisplayAlert(ex.Message, "", "Ok");
                }
            });


        }

        /// <summary>
        /// Asks for confirmation, then deletes today's stored answers only if checkEvalToday
        /// reports any, and rebuilds the form in both cases.
        /// </summary>
        async void b1_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool answer = await DisplayAlert("Alert!", "Reset Evaluation?", "Yes", "No");
                if (answer)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            if (objcvm.checkEvalToday() != 0)
                            {
                                objcvm.DeletemanipulateData(CallEvalAnAnswer);
                                Bind();
                            }
                            else
                            {
                                Bind();
                            }

                            // Common.urlstring is set after every confirmed reset, whether or not
                            // anything was deleted.
                            Common.urlstring = "/View/frmCallEvaluation.xaml";
                        }
                        catch (Exception ex)
                        {
                            DisplayAlert(ex.Message, "", "Ok");
                        }

                    });
                }

            }
            catch (Exception ex1)
            {
                await DisplayAlert(" ", ex1.Message, "Ok");

            }
        }
    }
}
