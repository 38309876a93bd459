/*
 * Handles the save buttons and input checks for the three pages of an evaluation carousel: survey
 * answers, competitor prices and business development activities. Each save handler queues its
 * work on the main thread and reads what the user entered by finding child views of a panel
 * through their StyleId, which is an id followed by a fixed suffix. It copies those values into
 * the page's answer list and stops with an alert when something is missing or invalid. On success
 * it passes the list to a view model's manipulateData, updates the planned or unplanned visit
 * record as Common.flgunplanned says, marks the section saved in Common and moves on. Activity
 * checkboxes record their ClassId in the shared arr1 array, which BDbtn_Clicked later matches
 * against the activity list.
 */
using System;
using System.Linq;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xuni.Forms.Core;

namespace RalbeTo.Xaml
{
    public partial class tbEvaluation : CarouselPage
    {
        /// <summary>
        /// Saves the survey answers. A question counts as unanswered while its picker still shows
        /// the "Select One" entry. Any such question blocks the save with a single alert, however
        /// many are open.
        /// </summary>
        private void evlBtn_Clicked(object sender, EventArgs e)
        {
            int count = 0;
            string qno1 = "";
            Picker picker = new Picker();
            // The work is queued on the main thread, so the handler returns before any validation
            // runs. The locals above are captured and shared by every pass of the loop. Any
            // exception inside is caught and discarded, so no alert appears and the page stays
            // where it is.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Common.surveyEndDateTime = DateTime.Now;
                    Common.surveyStartDateTime = DateTime.Now;
                    foreach (ListSurveyMenu item in SurveyMenuEval)
                    {
                        // Each item gets a fresh id from GenerateNO on every press, even when
                        // validation fails later.
                        item.SurveyMenuId = GenerateNO();
                        foreach (var item1 in panel.Children)
                        {
                            // Labels are keyed as QuestionId plus "/lbl". For question 7, "7/lbl"
                            // splits on '/' into "7" and "lbl", so qno1 becomes "7".
                            if (item1.StyleId == item.QuestionId + "/lbl")
                            {
                                item1.StyleId.ToCharArray();
                                string[] strNum1 = item1.StyleId.Split('/');
                                qno1 = strNum1[0];
                            }
                        }
                        // The picker for the same question is keyed as QuestionId plus "anslistp".
                        // When several views match, the last one wins.
                        foreach (var item1 in panel.Children)
                        {
                            if (item1.StyleId == item.QuestionId + "anslistp")
                            {
                                picker = (Picker)item1;
                            }

                        }
                        // qno1 is not reset for each item. A question with no label keeps the
                        // previous question's number, this test fails, and its answer is left
                        // untouched.
                        if (item.QuestionId.ToString() == qno1)
                        {
                            // The picker's selected index is used directly as an index into
                            // objSurvey.listAnsw, so the picker items must follow the order of
                            // that list. An index of -1, meaning nothing is selected, throws into
                            // the catch.
                            item.Answer = objSurvey.listAnsw[picker.SelectedIndex].Ans;
                            if (item.Answer == "Select One")
                            {
                                count = count + 1;
                            }

                        }
                        item.StartDateTime = Common.surveyStartDateTime;
                        item.EndDateTime = Common.surveyEndDateTime;

                    }
                    if (count > 0)
                    {
                        DisplayAlert("", "Evaluation not completed", "Ok");
                    }
                    if (count == 0)
                    {
                        // The visit record is updated only when Common.isEvalSaved is true.
                        // flgunplanned chooses between the planned and the unplanned update.
                        objSurvey.manipulateData(SurveyMenuEval);
                        if (Common.isEvalSaved && !Common.flgunplanned)
                            objSurvey.updateVisitDetailAfterEvaluation();
                        if (Common.isEvalSaved && Common.flgunplanned)
                            objSurvey.updateUnplannedVisitDetailAfterEvaluation();
                        // chkUpdated only picks the wording of the alert. Both branches go on to
                        // mark the section saved.
                        if (Common.chkUpdated)
                        {
                            DisplayAlert("", "Successfully Updated", "Ok");
                        }
                        else
                        {
                            DisplayAlert("", "Successfully Completed", "Ok");
                        }
                        Common.isSavedEval = true;
                        this.CurrentPage = tbCompete;
                    }
                }
                catch
                {
                }
            });
        }
        /// <summary>
        /// Saves competitor prices per brand. Views are keyed as BrandId plus a suffix: "lblC" for
        /// the label, "retailbx" and "wsbx" for the two price entries, and "chkbx" for the activity
        /// checkbox. The id is recovered by cutting off the suffix length: 4, 8, 4 and 5
        /// characters.
        /// </summary>
        private void CAbtn_Clicked(object sender, EventArgs e)
        {
            string qno1 = "";
            string retailC1 = "";
            string wsC1 = "";
            string Acchk = "";
            Entry retailC1T = new Entry();
            Entry wsC1T = new Entry();
            XuniCheckBox AcchkT = new XuniCheckBox();

            // count1 counts brands whose price text did not parse. count2 counts brands ticked for
            // activity with both prices zero. Together they choose the alert below.
            int count1 = 0, count2 = 0;

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    int retailCount = 0;
                    int wsCount = 0;
                    int activityCount = 0;
                    Common.competitiveAnalysisEndDateTime = DateTime.Now;
                    Common.competitiveAnalysisStartDateTime = DateTime.Now;
                    foreach (CompetitiveAnalysisAns item in CompetitiveAnAnswer)
                    {
                        foreach (var item1 in panelC.Children)
                        {
                            // qno1 takes the whole label StyleId, not a split part, and it is not
                            // reset per brand. If no label matches the first brand, qno1 stays
                            // empty and the Substring below throws into the catch.
                            if (item1.StyleId == item.BrandId + "lblC")
                            {
                                item1.StyleId.ToCharArray();
                                string[] strNum1 = new string[] { item1.StyleId };
                                qno1 = strNum1[0];
                            }
                        }
                        // For BrandId 12, the label "12lblC" loses its last four characters to
                        // give "12". That text must convert back to 12 for the brand's entries to
                        // be read.
                        if (item.BrandId == Convert.ToInt32((qno1.Substring(0, qno1.Length - 4))))
                        {
                            foreach (var item1 in panelC.Children)
                            {
                                if (item1.StyleId == item.BrandId + "retailbx")
                                {
                                    retailC1T = (Entry)item1;
                                    item1.StyleId.ToCharArray();
                                    string[] strNum = new string[] { item1.StyleId };
                                    retailC1 = strNum[0];
                                }
                            }
                            foreach (var item1 in panelC.Children)
                            {
                                if (item1.StyleId == item.BrandId + "wsbx")
                                {
                                    wsC1T = (Entry)item1;
                                    item1.StyleId.ToCharArray();
                                    string[] strNum1 = new string[] { item1.StyleId };
                                    wsC1 = strNum1[0];
                                }
                            }
                            foreach (var item1 in panelC.Children)
                            {
                                if (item1.StyleId == item.BrandId + "chkbx")
                                {
                                    AcchkT = (XuniCheckBox)item1;
                                    item1.StyleId.ToCharArray();
                                    string[] strNum2 = new string[] { item1.StyleId };
                                    Acchk = strNum2[0];
                                }
                            }

                            // Trimming "12retailbx", "12wsbx" and "12chkbx" gives 12 for each.
                            // These ids are compared with BrandId before any value is copied.
                            retailCount = Convert.ToInt32(retailC1.Substring(0, retailC1.Length - 8));
                            wsCount = Convert.ToInt32(wsC1.Substring(0, wsC1.Length - 4));
                            activityCount = Convert.ToInt32(Acchk.Substring(0, Acchk.Length - 5));

                            double retail1, ws;
                            // When either entry does not parse as a number, each bad entry is
                            // refilled with the stored price in N2 form, so 1234.5 becomes
                            // "1,234.50" under an en-US culture. The checkbox is then cleared and
                            // the brand is counted as invalid.
                            if (!double.TryParse(retailC1T.Text, out retail1) || !double.TryParse(wsC1T.Text, out ws))
                            {
                                if (!double.TryParse(retailC1T.Text, out retail1))
                                {
                                    retailC1T.Text = string.Format("{0:N2}", item.RetailPrice);
                                }
                                if (!double.TryParse(wsC1T.Text, out ws))
                                {
                                    wsC1T.Text = string.Format("{0:N2}", item.WSPrice);
                                }

                                if (!double.TryParse(retailC1T.Text, out retail1) && !double.TryParse(wsC1T.Text, out ws))
                                {
                                    retailC1T.Text = string.Format("{0:N2}", item.RetailPrice);
                                    wsC1T.Text = string.Format("{0:N2}", item.WSPrice);
                                }
                                AcchkT.IsChecked = false;
                                count1 = count1 + 1;
                                // continue skips the date stamps below, so a rejected brand keeps
                                // its earlier start and end times.
                                continue;
                            }
                            else if (AcchkT.IsChecked == true && Convert.ToDouble(retailC1T.Text) == 0 && Convert.ToDouble(wsC1T.Text) == 0)
                            {

                                // Reached when the activity box is ticked and both prices parse to
                                // zero. The tick is cleared and the brand is counted in count2.
                                AcchkT.IsChecked = false;
                                count2 = count2 + 1;
                                continue;
                            }
                            else
                            {
                                // Values are copied only when all three suffixed ids match this
                                // brand. Otherwise the item keeps what it held.
                                if (item.BrandId == retailCount && item.BrandId == wsCount && item.BrandId == activityCount)
                                {
                                    item.RetailPrice = Convert.ToDouble(retailC1T.Text);
                                    item.WSPrice = Convert.ToDouble(wsC1T.Text);
                                    item.Activity = AcchkT.IsChecked;
                                }

                            }

                        }
                        item.startDateTime = Common.competitiveAnalysisStartDateTime;
                        item.endDateTime = Common.competitiveAnalysisEndDateTime;

                    }
                    // Any rejected brand stops the save before anything is stored. Values already
                    // written into earlier items stay in CompetitiveAnAnswer.
                    if (count1 != 0 && count2 == 0)
                    {
                        DisplayAlert("", "Invalid value, please enter a valid value", "Ok");
                        return;
                    }
                    else if (count1 == 0 && count2 != 0)
                    {
                        DisplayAlert("", "Either Retail price or W/S price should entered", "Ok");
                        return;
                    }
                    else if (count1 != 0 && count2 != 0)
                    {
                        DisplayAlert("", "Either Retail price or W/S price should entered & Invalid value, please enter a valid value ", "Ok");
                        return;
                    }
                    else
                    {
                        // The save also stops when every brand has both prices at zero; one brand
                        // with any non-zero price is enough to go on. An empty list matches too,
                        // since its count of 0 equals 0.
                        if (CompetitiveAnAnswer.Where(n => n.RetailPrice == 0 && n.WSPrice == 0).Count() == CompetitiveAnAnswer.Count)
                        {
                            DisplayAlert("", "Survey not Completed", "Ok");
                            return;
                        }
                        objcompetitorvm.manipulateData(CompetitiveAnAnswer);
                        if (Common.isCompetitiveSaved && !Common.flgunplanned)
                            objcompetitorvm.updateVisitDetailAfterCompetitiveAnalysis();
                        if (Common.isCompetitiveSaved && Common.flgunplanned)
                            objcompetitorvm.updateUnplannedVisitDetailAfterCompetitiveAnalysis();
                        if (Common.chkCompetitorUpdated)
                        {
                            DisplayAlert("", "Successfully Updated", "Ok");
                        }
                        else
                        {
                            DisplayAlert("", "Successfully Completed", "Ok");
                        }
                        Common.isSavedComp = true;
                        // On success the carousel moves to tbIdeas, the business development page.
                        this.CurrentPage = tbIdeas;
                    }
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// Tracks ticked activity checkboxes by ClassId in arr1. A tick is stored at previousCount
        /// when that is non-zero. Otherwise it is stored at arrCount, and arr3 gets a copy at the
        /// same slot.
        /// </summary>
        private void chkActivity_Checked(object sender, EventArgs e)
        {
            XuniCheckBox chk = (XuniCheckBox)sender;
            if (chk.IsChecked == true)
            {
                if (previousCount != 0)
                {
                    arr1[previousCount] = chk.ClassId;
                    previousCount++;
                }
                else
                {
                    arr1[arrCount] = chk.ClassId;
                    arr3[arrCount] = chk.ClassId;
                    arrCount++;
                }
            }

            // Unticking compacts arr1 in place. Every entry that differs from the ClassId, null
            // slots included, is copied down to position arrCount1, and each match lowers
            // previousCount or arrCount. For ["3chk","5chk","7chk",null], unticking "5chk" leaves
            // ["3chk","7chk",null,null].
            if (chk.IsChecked == false)
            {
                for (int i = 0; i < arr1.Length; i++)
                {
                    if (chk.ClassId != null)
                    {
                        if (arr1[i] == chk.ClassId)
                        {
                            if (previousCount != 0)
                            {
                                previousCount--;
                            }
                            else
                            {
                                arrCount--;
                            }
                        }
                        else
                        {
                            arr1[arrCount1] = arr1[i];
                            arrCount1++;
                        }
                    }
                }
                if (tempCountVal == 0)
                {
                    tempCountVal++;
                }
                // The compaction counters are saved in the Temp fields and then reset to zero, so
                // the next untick starts copying from the first slot.
                arrcount1Temp = arrCount1;
                arrCount1 = 0;
                arrcount2Temp = arrCount2;
                arrCount2 = 0;
            }
        }

        /// <summary>
        /// Saves the chosen business development activities. An activity counts as chosen when arr1
        /// holds its Id plus "chk". An Id held twice in arr1 is added twice.
        /// </summary>
        private void BDbtn_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (ListActivities activity in objSurvey.listActivities)
                    {
                        for (int i = 0; i < arr1.Length; i++)
                        {
                            if (arr1[i] == activity.Id + "chk")
                            {
                                listActivities1.Add(new ListActivities { Id = activity.Id, Activity = activity.Activity, chkId = activity.Id + "chk", lblId = activity.Id + "lbl" });

                            }
                        }
                    }
                    // lconf2 is set to the same list object, so the two Clear calls at the end
                    // empty one list, not two.
                    lconf2 = listActivities1;
                    SummarizeActivityItems(lconf2);
                    // Returning here skips the Clear calls at the end, so listActivities1 keeps
                    // the entries this pass added.
                    if (tempActivities.Count == 0)
                    {
                        DisplayAlert("", "Select one or more activities", "Ok");
                        return;
                    }
                    Common.businessDevEndDateTime = DateTime.Now;
                    Common.businessDevStartDateTime = DateTime.Now;
                    int count = 0;
                    // Every chosen activity gets its own BusinessDevId but shares the same remark,
                    // other text, customer and time stamps.
                    foreach (ListSelectedActivities item in tempActivities)
                    {
                        item.BusinessDevId = GenerateNextBusinessDevNO();
                        item.ActivityId = item.ActivityId;
                        item.Remark = txtBxRemark.Text;
                        item.CustomerId = Common.intCustomerId;
                        if (txtBxOtherText.Text != "")
                        {
                            item.OtherText1 = txtBxOtherText.Text;
                        }
                        else
                        {
                            item.OtherText1 = "";
                        }
                        item.StartDateTime = Common.businessDevStartDateTime;
                        item.EndDateTime = Common.businessDevEndDateTime;
                        count = count + 1;
                    }
                    // count equals the number of items in tempActivities, which the earlier check
                    // makes non-zero.
                    if (count > 0)
                    {
                        objSurvey.manipulateData(tempActivities);
                        if (Common.isBusinessDevSaved && !Common.flgunplanned)
                            objSurvey.updateVisitDetailAfterBusinessDev();
                        if (Common.isBusinessDevSaved && Common.flgunplanned)
                            objSurvey.updateUnplannedVisitDetailAfterBusinessDev();
                        if (Common.chkUpdated)
                        {
                            DisplayAlert("", "Successfully Updated", "Ok");
                        }
                        else
                        {
                            DisplayAlert("", "Successfully Completed", "Ok");
                        }
                        Common.isSavedBusiness = true;
                        // Success replaces the application's main page with a new CustomerMenu,
                        // which leaves this carousel.
                        Xamarin.Forms.Application.Current.MainPage = new CustomerMenu();
                    }
                    listActivities1.Clear();
                    lconf2.Clear();
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// The tap handlers move the carousel between its pages. Tapped_3 goes to the same page as
        /// this first handler.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            this.CurrentPage = tbCompete;
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            this.CurrentPage = tbIdeas;
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            this.CurrentPage = tbSurvey;
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            this.CurrentPage = tbCompete;
        }

        /// <summary>
        /// Rejects a remark that holds any character other than letters, digits, space and the
        /// listed punctuation, then shows an alert and clears the box. Clearing raises this event
        /// again with an empty string, which passes. Text over 100 characters is not cut; the entry
        /// only loses focus.
        /// </summary>
        private void txtBxRemark_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (txtBxRemark.Text != "" && txtBxRemark.Text != null && System.Text.RegularExpressions.Regex.IsMatch(@txtBxRemark.Text?.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$") == false)
            {
                DisplayAlert("Alert", "Invalid Remark", "OK");
                txtBxRemark.Text = string.Empty;
            }
            else
            {
                if (txtBxRemark.Text != null && txtBxRemark.Text.Length > 100)
                {
                    txtBxRemark.Unfocus();
                }
            }
        }

        /// <summary>
        /// Applies the same character rule and the same 100-character unfocus to the other-text
        /// box, with the same alert wording.
        /// </summary>
        private void txtBxOtherText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtBxOtherText.Text != "" && txtBxOtherText.Text != null && System.Text.RegularExpressions.Regex.IsMatch(@txtBxOtherText.Text?.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$") == false)
            {
                DisplayAlert("Alert", "Invalid Remark", "OK");
                txtBxOtherText.Text = string.Empty;
            }
            else
            {
                if (txtBxOtherText.Text != null && txtBxOtherText.Text.Length > 100)
                {
                    txtBxOtherText.Unfocus();
                }

            }

        }
    }
}
