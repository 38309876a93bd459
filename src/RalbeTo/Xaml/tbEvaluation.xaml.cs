/*
 * Builds a customer-visit carousel with three tabs: survey questions with answer pickers,
 * competitor retail and wholesale prices per brand, and a list of business development activities.
 * The constructor reads today's visit status for Common.intCustomerId and locks the delete and
 * save buttons of all three tabs once the call has an end time. It then builds the survey panel,
 * then the competitor panel, each from its view model. A main-thread callback then loads the
 * activity list and records the outlet's saved activities as "chk" keys in arr1, along with its
 * remark texts. The two Generate methods build the next survey and business development numbers
 * from the user's configuration rows, and the two TextChanged handlers check price input on every
 * keystroke.
 */
using System;
using System.Collections.Generic;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORVANEX;
using Xuni.Forms.Core;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using RalbeTo.Xaml;
using System.Diagnostics;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tbEvaluation : CarouselPage
    {
        /// <summary>
        /// Survey view model. It supplies the questions, the answer texts, the activities and the
        /// outlet's saved activities, and it advances the next survey number.
        /// </summary>
        SurveyMenuViewModel objSurvey;
        ConfigViewModel confVM;
        IdeasViewModel objIdeasVM;
        string strNextSurveyId = "";
        string strNextBusinessDevId = "";
        /// <summary>
        /// Holds the configuration rows from the latest GenerateNO or GenerateNextBusinessDevNO
        /// call. It starts empty.
        /// </summary>
        IList<Config> lconf = new List<Config>();
        public ObservableCollection<ListSurveyMenuAnswer> listAnsw = new ObservableCollection<ListSurveyMenuAnswer>();
        public ObservableCollection<ListSurveyMenu> SurveyMenuEval = new ObservableCollection<ListSurveyMenu>();
        public ObservableCollection<ListActivity> ActivityIdeas = new ObservableCollection<ListActivity>();
        public ObservableCollection<ListActivities> listActivities1 = new ObservableCollection<ListActivities>();
        private ObservableCollection<ListSelectedActivities> tempActivities = new ObservableCollection<ListSelectedActivities>();
        ObservableCollection<ListActivity> selectedActivities = new ObservableCollection<ListActivity>();

        public bool backstatus;
        StackLayout panel = new StackLayout();
        public bool firsttrigger;
        StackLayout panelC = new StackLayout();
        public ObservableCollection<CompetitiveAnalysisAns> CompetitiveAnAnswer = new ObservableCollection<CompetitiveAnalysisAns>();
        CompetitiveAnalysisViewModel objcompetitorvm;
        CustomerVisitViewModel CustVisitVM;
        DateTime callstart;
        DateTime callend;
        /// <summary>
        /// Activity keys of the form ActivityId + "chk", filled from the outlet's saved activities.
        /// It has 50 fixed slots, and previousCount is the next free one.
        /// </summary>
        string[] arr1 = new string[50];
        string[] arr2 = new string[50];
        int previousCount;
        string[] arr3 = new string[50];
        string[] arr4 = new string[50];


        int arrCount;
        int arrCount1; int arrcount1Temp; int arrCount2; int arrcount2Temp;
        int tempCountVal;
        IList lconf2;
        public int pivotIndex;


        /// <summary>
        /// Reads visit status first, so the lock decision is made before any panel is built. The
        /// panel builders then run in this order: survey, competitor, activities.
        /// </summary>
        public tbEvaluation()
        {
            InitializeComponent();
            itemList.ItemTemplate = CreateActivityTemplate();
            confVM = new ConfigViewModel();
            objSurvey = new SurveyMenuViewModel();
            objcompetitorvm = new CompetitiveAnalysisViewModel();
            objIdeasVM = new IdeasViewModel();
            CustVisitVM = new CustomerVisitViewModel();
            CustVisitVM.getTodayStatus(Common.intCustomerId);

            if (CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // When several status rows come back, each one overwrites callstart and callend,
                // so the last row decides the lock.
                foreach (CustomerVisitStatus visitStatus in CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = visitStatus.CallStartDateTime.Value;
                    callend = visitStatus.CallEndDateTime.Value;
                }
            }

            if (callstart != null)
            {
                // callend stays at DateTime's default (1 Jan 0001, midnight) when no status row
                // exists. That leaves every button enabled, and any other end time disables them.
                if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                {
                    if (callend != null)
                    {
                        evlDel.IsEnabled = false;
                        evlDel.Opacity = 0.3;
                        evlBtn.IsEnabled = false;
                        evlBtn.Opacity = 0.3;

                        CAdelBtn.IsEnabled = false;
                        CAdelBtn.Opacity = 0.3;
                        CAbtn.IsEnabled = false;
                        CAbtn.Opacity = 0.3;

                        BDdlt.IsEnabled = false;
                        BDdlt.Opacity = 0.3;
                        BDbtn.IsEnabled = false;
                        BDbtn.Opacity = 0.3;

                    }
                }

            }


            itemsetup();
            Bind();
            itemsetupC();
            BindC();
            BindActivity();

            // Posting to the main thread defers this block until after the constructor returns and
            // the page's controls exist.
            Device.BeginInvokeOnMainThread(() =>
            {
                objSurvey.listActivities.Clear();
                itemList.ItemsSource = objSurvey.getActivities();
                foreach (var item in objSurvey.listActivities)
                {
                    // Activities are matched against arr1 by the key Id + "chk". Each match adds
                    // one ListActivities entry, so a key stored twice adds the activity twice.
                    for (int i = 0; i < arr1.Length; i++)
                    {
                        if (arr1[i] == item.Id + "chk")
                        {
                            listActivities1.Add(new ListActivities { Id = item.Id, Activity = item.Activity, chkId = item.Id + "chk", lblId = item.Id + "lbl" });
                        }

                    }

                }
                IList lconf1 = listActivities1;
                // Only its side effect is used here: tempActivities is rebuilt from
                // listActivities1. The summary string it returns is dropped.
                SummarizeActivityItems(lconf1);

                objSurvey.getDataByOutletWiseActivity(Common.intCustomerId);
                if (objSurvey.listOutletWiseActivity.Count > 0)
                {
                    // The outer loop pairs every saved row with every row of the same ActivityId,
                    // so each row adds at least one key. An ActivityId saved twice adds four keys
                    // (2 × 2).
                    foreach (ListSelectedActivities item in objSurvey.listOutletWiseActivity)
                    {
                        if (objSurvey.listOutletWiseActivity.Count != 0)
                        {
                            foreach (ListSelectedActivities item1 in objSurvey.listOutletWiseActivity)
                            {
                                if (item1.ActivityId == item.ActivityId)
                                {
                                    // previousCount is never reset, so keys keep appending. A 51st
                                    // key would throw IndexOutOfRangeException, because arr1 holds
                                    // 50.
                                    arr1[previousCount] = item.ActivityId.ToString() + "chk";
                                    string hhh = arr1[previousCount];
                                    previousCount++;
                                }
                                // These fields are overwritten for every pair, so they end up
                                // holding the Remark and OtherText1 of the last saved row.
                                txtBxRemark.Text = item1.Remark;
                                txtBxOtherText.Text = item1.OtherText1;
                            }
                        }
                    }
                }
            });
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {

                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await DisplayAlert("Exit Confirmation", "Do you want to save this page and go back ?", "Yes", "No"))
                    {
                        // Yes saves the shown tab through its own save button. A stored save moves
                        // the carousel on (business development returns to the customer menu
                        // itself), and then the page goes back to the customer menu; a refused
                        // save keeps the page with its alert. No stays on the page.
                        Page shown = CurrentPage;
                        // Any page other than the survey and competitor tabs is saved through the
                        // business development button.
                        if (shown == tbSurvey)
                            evlBtn_Clicked(shown, EventArgs.Empty);
                        else if (shown == tbCompete)
                            CAbtn_Clicked(shown, EventArgs.Empty);
                        else
                            BDbtn_Clicked(shown, EventArgs.Empty);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (CurrentPage != shown)
                                Application.Current.MainPage = new CustomerMenu();
                        });
                    }
                });
            }
            catch (Exception ex)
            {

            }
            // Returning true keeps the page from being popped by the platform; leaving happens
            // only through the dialog above.
            return true;
        }
        /// <summary>
        /// Appends without clearing, so each extra call duplicates the questions in SurveyMenuEval.
        /// </summary>
        public void itemsetup()//Binding data from Viewmodel
        {
            var objSurvey2 = objSurvey.getSurveyMenu();
            for (int i = 0; i < objSurvey2.Count; i++)
            {
                SurveyMenuEval.Add(objSurvey2[i]);
            }
        }
        /// <summary>
        /// Builds one label and one picker per survey question inside a fresh panel. The panel is
        /// attached to questionlist only after the loop, so an exception leaves the survey tab
        /// empty.
        /// </summary>
        private void Bind()
        {

            Thickness spaceForQuestion = new Thickness(5, 0, 50, 0);
            Thickness spaceForQuestionLongText = new Thickness(145, -34, 10, -10);
            Thickness spaceForAnswer = new Thickness(240, -35, 20, -10);
            Thickness spaceForAnswer1 = new Thickness(5, 0, 0, 15);

            questionlist.Children.Clear();
            panel = new StackLayout();
            Color gray = Color.FromRgba(120, 57, 64, 145);
            objSurvey.getSurveyMenu();
            objSurvey.getAnswer();
            try
            {
                for (int i = 0; i < objSurvey.listSurveyMenu.Count; i++)
                {

                    Label label = new Label();
                    // StyleIds carry the QuestionId plus a suffix ("/lbl" for the label,
                    // "anslistp" for the picker), so each control can be traced back to its
                    // question.
                    label.StyleId = objSurvey.listSurveyMenu[i].QuestionId.ToString() + "/lbl";
                    // For example, the third question "Shelf clean" shows as "3.Shelf clean?".
                    label.Text = (i + 1).ToString() + "." + objSurvey.listSurveyMenu[i].QuestionName + "?";
                    label.Margin = spaceForQuestion;
                    label.FontSize = 18;
                    label.TextColor = Color.White;
                    label.LineBreakMode = LineBreakMode.WordWrap;
                    panel.Children.Add(label);


                    Picker pickerItem = new Picker();
                    pickerItem.StyleId = objSurvey.listSurveyMenu[i].QuestionId.ToString() + "anslistp";
                    pickerItem.BackgroundColor = Color.FromHex("#cedeed");
                    // The answer list is fetched again for each question, and every picker gets
                    // the full list in the order the view model returns.
                    listAnsw = objSurvey.getAnswer();
                    for (int j = 0; j < listAnsw.Count; j++)
                    {
                        pickerItem.Items.Add(listAnsw[j].Ans);
                    }

                    // Index 0 is the default for any stored answer outside the four known texts.
                    // The other indexes assume the answer list holds Good, Average, Poor and Not
                    // Applicable at positions 1 to 4.
                    pickerItem.SelectedIndex = 0;
                    if (objSurvey.listSurveyMenu[i].Answer == "Good")
                    {
                        pickerItem.SelectedIndex = 1;
                    }

                    else if (objSurvey.listSurveyMenu[i].Answer == "Average")
                    {
                        pickerItem.SelectedIndex = 2;
                    }
                    else if (objSurvey.listSurveyMenu[i].Answer == "Poor")
                    {
                        pickerItem.SelectedIndex = 3;
                    }
                    else if (objSurvey.listSurveyMenu[i].Answer == "Not Applicable")
                    {
                        pickerItem.SelectedIndex = 4;
                    }
                    pickerItem.Margin = spaceForAnswer1;
                    pickerItem.TextColor = Color.Black;
                    panel.Children.Add(pickerItem);
                }
                questionlist.Children.Add(panel);
            }
            catch (Exception e)
            {

            }
        }


        /// <summary>
        /// Returns the strNextSurveyId field, so an empty configuration or an exception returns the
        /// previous number ("" on first use). The alerts are not awaited, so the method returns
        /// before they are dismissed.
        /// </summary>
        public string GenerateNO()
        {
            try
            {
                string staff = Common.UserId;
                lconf = confVM.getDetailsFromConfig(staff);//NB: added lconf = to sets of configuration details
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");

                }
                else
                {
                    foreach (Config config in lconf)
                    {

                        // For example, prefix " SV ", user "U7" and next id 12 give "SVU712". With
                        // several configuration rows, the last one sets the result, and the next
                        // survey id is advanced once per row.
                        strNextSurveyId = config.SurveyPrefix.ToString().Trim() + Common.UserId.ToString() + config.NextSurveyMenuId.ToString();
                        objSurvey.updateNextSurveyID("NextSurveyId");
                    }
                }

            }
            catch (Exception e)
            {
                DisplayAlert(e.Message, "Error in Configuation table", "Ok");
            }
            return strNextSurveyId;
        }


        //CompetitiveAnalysis
        public void itemsetupC()
        {
            var objCompetitor2 = objcompetitorvm.getCompetitiveAnalysisAns();
            for (int i = 0; i < objCompetitor2.Count; i++)
            {
                CompetitiveAnAnswer.Add(objCompetitor2[i]);
            }
        }

        /// <summary>
        /// Each brand adds four children in order: a name label, a retail entry, a wholesale entry
        /// and an activity checkbox. The negative top margins pull the entries and checkbox up
        /// beside the label, so they form one row.
        /// </summary>
        private void BindC()
        {
            Thickness spaceForBrand = new Thickness(5, 30);
            Thickness spaceForRetPrc = new Thickness(90, -60, 180, -10);
            Thickness spaceForWhlPrc = new Thickness(180, -31, 90, 0);
            Thickness spaceForL = new Thickness(280, -40, 20, 0);

            stocklist.Children.Clear();
            panelC = new StackLayout();
            Color gray = Color.FromRgba(120, 57, 64, 145);
            int count = 0;
            objcompetitorvm.getCompetitiveAnalysis();
            objcompetitorvm.getCompetitiveAnalysisAns();
            for (int i = 0; i < objcompetitorvm.CompetitiveAnaylsisAns.Count; i++)
            {

                Label label = new Label();
                label.StyleId = objcompetitorvm.CompetitiveAnaylsisAns[i].BrandId.ToString() + "lblC";
                label.Text = objcompetitorvm.CompetitiveAnaylsisAns[i].BrandName;
                label.FontSize = 16;
                label.TextColor = Color.White;
                label.Margin = spaceForBrand;


                Entry txtRetail = new Entry();
                // StyleIds combine BrandId with "retailbx", "wsbx" or "chkbx", so each control can
                // be traced back to its brand.
                txtRetail.StyleId = objcompetitorvm.CompetitiveAnaylsisAns[i].BrandId.ToString() + "retailbx";
                txtRetail.Margin = spaceForRetPrc;
                // Prices are shown with two decimals using the current culture's group separator,
                // for example 1234.5 as "1,234.50". The text is set before TextChanged is
                // attached, so the initial value skips validation.
                txtRetail.Text = String.Format("{0:N2}", objcompetitorvm.CompetitiveAnaylsisAns[i].RetailPrice);
                txtRetail.TextColor = Color.Black;
                txtRetail.BackgroundColor = Color.FromHex("#cedeed");
                txtRetail.Margin = spaceForRetPrc;
                txtRetail.Keyboard = Keyboard.Numeric;
                txtRetail.TextChanged += Txt_TextChanged;
                txtRetail.Focused += Txt_Focused;

                Entry txtWhlSale = new Entry();
                txtWhlSale.StyleId = objcompetitorvm.CompetitiveAnaylsisAns[i].BrandId.ToString() + "wsbx";
                txtWhlSale.Margin = spaceForWhlPrc;
                txtWhlSale.Text = objcompetitorvm.CompetitiveAnaylsisAns[i].WSPrice.ToString();
                txtWhlSale.Text = String.Format("{0:N2}", objcompetitorvm.CompetitiveAnaylsisAns[i].WSPrice);
                txtWhlSale.TextColor = Color.Black;
                txtWhlSale.BackgroundColor = Color.FromHex("#cedeed");
                txtWhlSale.Keyboard = Keyboard.Numeric;
                txtWhlSale.TextChanged += Txt2_TextChanged;
                txtWhlSale.Focused += Txt2_Focused;

                // A checkbox is ticked only when Activity equals true. Any other value leaves it
                // unticked.
                bool checkTrue = objcompetitorvm.CompetitiveAnaylsisAns[i].Activity == true;
                XuniCheckBox chkbxActivity = new XuniCheckBox();
                chkbxActivity.StyleId = objcompetitorvm.CompetitiveAnaylsisAns[i].BrandId.ToString() + "chkbx";
                chkbxActivity.IsChecked = checkTrue;
                chkbxActivity.Color = Color.White;
                chkbxActivity.Margin = spaceForL;
                chkbxActivity.BackgroundColor = Color.FromHex("#cedeed");
                chkbxActivity.Checked += chkbx_IsChecked;
                panelC.Children.Add(label);
                panelC.Children.Add(txtRetail);
                panelC.Children.Add(txtWhlSale);
                panelC.Children.Add(chkbxActivity);
                count++;
            }
            stocklist.Children.Add(panelC);
        }

        /// <summary>
        /// Clearing an exact "0.00" on focus lets the user type a price without deleting the
        /// placeholder first. Any other text is kept.
        /// </summary>
        private void Txt2_Focused(object sender, FocusEventArgs e)
        {
            Entry entry = (Entry)sender;
            if (entry.Text == "0.00")
            {
                entry.Text = "";
            }

        }
        private void Txt_Focused(object sender, FocusEventArgs e)
        {
            Entry entry = (Entry)sender;
            if (entry.Text == "0.00")
            {
                entry.Text = "";
            }
        }

        /// <summary>
        /// Shared scratch counters for both price handlers. temp22 counts the decimal point seen
        /// and temp11 counts digits after it; both are reset to 0 at the end of every call.
        /// </summary>
        int temp22 = 0; int temp11 = 0;
        /// <summary>
        /// Validates the wholesale entry on each change. Text that does not parse as a decimal is
        /// emptied, so a lone "-" or "." is cleared as soon as it is typed.
        /// </summary>
        private void Txt2_TextChanged(object sender, TextChangedEventArgs e)
        {

            var entry = sender as Entry;
            var val = entry.Text;
            string strValueCheck = entry.Text;

            decimal tempData;
            bool isNumber = decimal.TryParse(entry.Text, out tempData);
            if (!isNumber)
            {
                entry.Text = "";
                return;
            }
            else
            {
                // The check looks for a literal '.', while TryParse follows the current culture. A
                // culture using a comma for decimals therefore falls through to the 15-character
                // length rule.
                if ((strValueCheck).Contains(".") == true)
                {
                    string strValue = strValueCheck.Substring(strValueCheck.IndexOf(".") + 1);
                    int someLength = strValue.Length;
                    // Four or more digits after the point, as from pasting "1.2345", drop focus
                    // and clear the entry entirely.
                    if (someLength > 3)
                    {
                        entry.Unfocus();
                        entry.Text = "";
                    }
                    else if (someLength > 2)
                    {
                        char[] charArr =  (entry.Text).ToCharArray();
                        for (int i = 0; i < charArr.Length; i++)
                        {
                            if (temp11 > 1)
                            {
                                entry.Text = entry.Text.Remove(i);
                            }
                            else if (temp22 > 0)
                            {
                                temp11++;
                            }
                            else if (charArr[i] == '.')
                            {
                                temp22++;
                            }
                        }
                    }
                }
                else
                {
                    // Text without a decimal point is cleared once it exceeds 15 characters. For
                    // example, a 16-digit number is emptied.
                    if (entry.Text.Length > 15)
                        entry.Text = "";
                }
            }
            temp22 = 0;
            temp11 = 0;

        }

        /// <summary>
        /// Applies the same rules as the wholesale handler to the retail entry, and shares the same
        /// temp11 and temp22 counters.
        /// </summary>
        private void Txt_TextChanged(object sender, TextChangedEventArgs e)
        {

            var entry = sender as Entry;
            var val = entry.Text;
            string strValueCheck = entry.Text;

            decimal tempData;
            bool isNumber = decimal.TryParse(entry.Text, out tempData);
            if (!isNumber)
            {
                entry.Text = "";
                return;
            }
            else
            {
                if ((strValueCheck).Contains(".") == true)
                {
                    string strValue = strValueCheck.Substring(strValueCheck.IndexOf(".") + 1);
                    int someLength = strValue.Length;
                    if (someLength > 3)
                    {
                        entry.Unfocus();
                        entry.Text = "";
                    }
                    else if (someLength > 2)
                    {
                        char[] charArr =  (entry.Text).ToCharArray();
                        for (int i = 0; i < charArr.Length; i++)
                        {
                            if (temp11 > 1)
                            {
                                entry.Text = entry.Text.Remove(i);
                            }
                            else if (temp22 > 0)
                            {
                                temp11++;
                            }
                            else if (charArr[i] == '.')
                            {
                                temp22++;
                            }
                        }
                    }
                }
                else
                {
                    if (entry.Text.Length > 15)
                        entry.Text = "";
                }
            }
            temp22 = 0;
            temp11 = 0;
        }

        void chkbx_IsChecked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Works like GenerateNO but for business development numbers. It returns
        /// strNextBusinessDevId unchanged on empty configuration or error, and the error alert
        /// omits the exception message.
        /// </summary>
        public string GenerateNextBusinessDevNO()
        {
            try
            {
                string staff = Common.UserId;
                lconf = confVM.getDetailsFromConfig(staff);//NB: added lconf = to sets of configuration details
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");

                }
                else
                {
                    foreach (Config config in lconf)
                    {

                        // For example, prefix "BD", user "U7" and next id 5 give "BDU75". The last
                        // configuration row sets the result.
                        strNextBusinessDevId = config.BusinessDevPrefix.Trim() + Common.UserId.ToString() + config.NextBusinessDevId.ToString();
                        objIdeasVM.updateNextBusinessDevID("NextBusinessDevId");
                    }
                }

            }
            catch (Exception e)
            {
                DisplayAlert("", "Error in Configuation table", "Ok");
            }
            return strNextBusinessDevId;
        }


        public void BindActivity()
        {
            try
            {
                objSurvey.getActivities();

                for (int i = 0; i < objSurvey.listActivities.Count; i++)
                {
                    XuniCheckBox chk = new XuniCheckBox();
                }
            }
            catch
            { }
        }


        /// <summary>
        /// Rebuilds tempActivities with one ListSelectedActivities per item and returns the
        /// activity names joined by ", ". For example, "Display" and "Sampling" give "Display,
        /// Sampling". A null or empty list returns "Select" and leaves tempActivities empty.
        /// </summary>
        private string SummarizeActivityItems(IList items)
        {
            tempActivities.Clear();
            if (items != null && items.Count > 0)
            {
                string selectedActivities = string.Empty;
                for (int i = 0; i < items.Count; i++)
                {
                    // Each item is cast to ListActivities, so an item of any other type throws
                    // InvalidCastException.
                    ListActivities sItem = (ListActivities)items[i];
                    tempActivities.Add(new ListSelectedActivities { ActivityId = sItem.Id });
                    selectedActivities += sItem.Activity;
                    if (i != items.Count - 1)
                    {
                        selectedActivities += ", ";
                    }
                }

                return selectedActivities;
            }

            return (string)"Select";
        }
    }

}
