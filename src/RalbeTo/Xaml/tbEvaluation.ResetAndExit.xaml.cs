/*
 * Reset and exit handlers for the evaluation carousel page. Each reset button first asks for
 * confirmation, then posts the work to the main thread, where the view model's checkEvalToday
 * decides whether saved data for today is deleted before the page is rebound. The
 * business-development reset rebuilds the checked activities from arr1, passes them to
 * SummarizeActivityItems, and works on tempActivities afterwards. It stamps those items with new
 * ids, the remark and the current time, deletes them, and clears the list, the checkbox slots and
 * the text boxes. Cancel swaps the app's main page for the customer menu.
 */
using System;
using RalbeTo.ViewModel;
using Xamarin.Forms;

namespace RalbeTo.Xaml
{
    public partial class tbEvaluation : CarouselPage
    {
        /// <summary>
        /// The inner try is needed because the posted lambda runs after BeginInvokeOnMainThread
        /// returns, so the outer try cannot catch its exceptions.
        /// </summary>
        private async void evlDel_Clicked(object sender, EventArgs e)
        {
            try
            {
                var result = await this.DisplayAlert("Alert!", "Reset Evaluation?", "Yes", "No");
                if (result)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // A nonzero result deletes CompetitiveAnAnswer before rebinding; zero
                            // only rebinds.
                            if (objcompetitorvm.checkEvalToday() != 0)
                            {
                                objcompetitorvm.DeletemanipulatedData(CompetitiveAnAnswer);
                                BindC();
                            }
                            else
                            {
                                BindC();
                            }
                        }
                        catch (Exception ex)
                        {
                            await this.DisplayAlert(ex.Message, "", "Ok");
                        }
                    });

                }
            }
            catch (Exception ex)
            {
                await this.DisplayAlert(ex.Message, "", "Ok");
            }
        }

        /// <summary>
        /// Runs the same check, delete and rebind as the evlDel_Clicked lambda, but synchronously;
        /// the alert is started without awaiting it.
        /// </summary>
        void ResetCompetitiveAnalysis()
        {
            try
            {
                if (objcompetitorvm.checkEvalToday() != 0)
                {
                    objcompetitorvm.DeletemanipulatedData(CompetitiveAnAnswer);
                    BindC();
                }
                else
                {
                    BindC();
                }
            }
            catch (Exception ex)
            {
                this.DisplayAlert(ex.Message, "", "Ok");
            }
        }////Reset CA
        void ResetBusinessDevelopment()
        {
            try
            {
                if (objIdeasVM.checkEvalToday() != 0)
                {
                    // Every activity whose id plus "chk" appears in arr1 is copied into
                    // listActivities1 with its chk and lbl ids; an id found in two slots is added
                    // twice.
                    foreach (var itemAct in objSurvey.listActivities)
                    {
                        for (int i = 0; i < arr1.Length; i++)
                        {

                            if (arr1[i] == itemAct.Id + "chk")
                            {
                                listActivities1.Add(new ListActivities
                                {
                                    Id = itemAct.Id,
                                    Activity = itemAct.Activity,
                                    chkId = itemAct.Id + "chk",
                                    lblId = itemAct.Id + "lbl"
                                });


                            }
                        }
                    }


                    lconf2 = listActivities1;

                    SummarizeActivityItems(lconf2);


                    // With nothing in tempActivities the method returns here, so the text boxes,
                    // arr1 and listActivities1 are left as they are and Common.urlstring is not
                    // set.
                    if (tempActivities.Count == 0)
                    {
                        return;
                    }

                    // Every item below gets these same two timestamps.
                    Common.businessDevEndDateTime = DateTime.Now;
                    Common.businessDevStartDateTime = DateTime.Now;

                    int y = 0;
                    foreach (var actItem in tempActivities)
                    {

                        // Each item gets its own number from GenerateNextBusinessDevNO.
                        actItem.BusinessDevId = GenerateNextBusinessDevNO();
                        actItem.ActivityId = actItem.ActivityId;
                        actItem.Remark = txtBxRemark.Text;
                        actItem.CustomerId = Common.intCustomerId;
                        if (txtBxOtherText.Text != "")
                        {
                            actItem.OtherText1 = txtBxOtherText.Text;
                        }
                        else
                        {
                            actItem.OtherText1 = "";
                        }
                        actItem.StartDateTime = Common.businessDevStartDateTime;
                        actItem.EndDateTime = Common.businessDevEndDateTime;
                        // y ends equal to the item count, so given the earlier check it is
                        // positive when tested below.
                        y = y + 1;

                    }

                    if (y > 0)
                    {
                        objSurvey.DeletemanipulatedData(tempActivities);
                        objSurvey.listActivitiesDlt.Clear();
                        itemList.ItemsSource = objSurvey.getActivitiesDlt();
                        previousCount = 0;
                        // Nulling every arr1 slot drops the selection, so the next reset matches
                        // no earlier activity.
                        for (int ind = 0; ind < arr1.Length; ind++)
                        {
                            arr1[ind] = null;
                        }
                        // When Common.chkUpdated is true the list clear, rebind and arr1 reset are
                        // run a second time.
                        if (Common.chkUpdated == true)
                        {
                            objSurvey.listActivitiesDlt.Clear();
                            itemList.ItemsSource = objSurvey.getActivitiesDlt();
                            previousCount = 0;
                            for (int ind = 0; ind < arr1.Length; ind++)
                            {
                                arr1[ind] = null;
                            }
                        }

                    }
                    txtBxRemark.Text = "";
                    txtBxOtherText.Text = "";

                    // lconf2 was assigned listActivities1, so both calls clear the same list.
                    listActivities1.Clear();
                    lconf2.Clear();
                }
                else
                {
                    // With no evaluation for today nothing is deleted; only the inputs, the list
                    // and arr1 are reset.
                    txtBxRemark.Text = "";
                    txtBxOtherText.Text = "";
                    objSurvey.listActivitiesDlt.Clear();
                    itemList.ItemsSource = objSurvey.getActivitiesDlt();
                    previousCount = 0;
                    for (int ind = 0; ind < arr1.Length; ind++)
                    {
                        arr1[ind] = null;
                    }
                }
                // Set on both branches, but skipped by the early return and by an exception.
                Common.urlstring = "/View/frmEvaluation.xaml";

            }
            catch (Exception ee)
            {

                this.DisplayAlert("", ee.Message, "Ok");

            }
        }////Reset BD

        private async void BDdlt_Clicked(object sender, EventArgs e)
        {
            try
            {
                var result = await this.DisplayAlert("Alert!", "Reset Evaluation?", "Yes", "No");
                if (result)
                {
                    // ResetBusinessDevelopment catches its own exceptions, which matters because
                    // this outer try cannot reach the posted call.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ResetBusinessDevelopment();
                    });
                }
            }
            catch (Exception ex)
            {
                await this.DisplayAlert("", ex.Message, "Ok");
            }
        }

        private async void CancelButton_Clicked(object sender, EventArgs e)
        {
            try
            {

                var result = await this.DisplayAlert("Evaluation", "Do you really want to exit?", "Yes", "No");
                if (result)
                {
                    // Replacing MainPage discards this page and all its unsaved state.
                    Application.Current.MainPage = new CustomerMenu();
                }
            }
            catch (Exception ee)
            {
                await this.DisplayAlert("", ee.Message, "OK");
            }
        }

        private async void CAdelBtn_Clicked(object sender, EventArgs e)
        {
            var result = await this.DisplayAlert("Alert!", "Reset Evaluation?", "Yes", "No");
            if (result)
            {
                // This handler checks objSurvey and deletes SurveyMenuEval, then rebuilds the page
                // as a fresh tbEvaluation on both branches.
                if (objSurvey.checkEvalToday() != 0)
                {
                    objSurvey.DeletemanipulatedData(SurveyMenuEval);

                    Bind();
                    Application.Current.MainPage = new tbEvaluation();
                }
                else
                {
                    Bind();
                    Application.Current.MainPage = new tbEvaluation();
                }
            }
        }
    }
}
