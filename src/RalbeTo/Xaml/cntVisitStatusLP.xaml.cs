/*
 * Records an unproductive customer visit as a reason picked from a list plus a free-text remark.
 * The constructor loads the reasons and, if a status was already saved today, preselects its
 * reason and remark. Save checks that a reason is chosen. It builds a single CustomerVisitStatus
 * with a generated id, all activity flags false, and identical start and end time and GPS. It
 * passes that record to manipulateData and then replaces the main page with MenuPage. The back
 * button only leaves the page after the user confirms.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using RalbeTo.ViewModel;
using TORVANEX;
using System.Text.RegularExpressions;
using Xuni.Forms.Input;
using System.Resources;


namespace RalbeTo.Xaml

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntVisitStatusLP : ContentPage
    {
        CustomerVisitViewModel customerVisitVM;
        VisitStatusViewModel visitVM;
        string strNextCustomerVisitNo;
        /// <summary>
        /// The constructor sets this to true while it runs and back to false as its last step.
        /// </summary>
        public bool backStatus;
        /// <summary>
        /// Holds today's saved statuses after construction. Save clears it and refills it with
        /// exactly one record before persisting.
        /// </summary>
        public ObservableCollection<CustomerVisitStatus> customerVisit = new ObservableCollection<CustomerVisitStatus>();

        /// <summary>
        /// Keeps the last id built by GenerateNO, so it is returned unchanged when no config rows
        /// are found.
        /// </summary>
        string strNextCusVisitId;
        IList<TORVANEX.Config> lconf = new List<TORVANEX.Config>();
        ConfigViewModel confVM;
        CustomerMenuViewModel customerMenuVM;
        public cntVisitStatusLP()
        {
            InitializeComponent();

            GC.Collect();
            backStatus = true;
            customerVisitVM = new CustomerVisitViewModel();
            visitVM = new VisitStatusViewModel();
            customerMenuVM = new CustomerMenuViewModel();
            confVM = new ConfigViewModel();
            lblCustomerName1.Text = Common.CustomerName;
            customerVisitVM.listReason1.Clear();
            lstReason1.ItemsSource = customerVisitVM.getReason1();
            // Index 0 and the text "Select One" together mean no reason is chosen; Save rejects
            // either one.
            lstReason1.SelectedIndex = 0;
            lstReason1.Text = "Select One";

            // The stored ReasonId is used directly as the list index, so reason ids must match
            // list positions. With several records, the last one's reason and remark win.
            if (customerVisitVM.checkVisitStatusToday() > 0)
            {
                customerVisit = customerVisitVM.getTodayStatus(Common.intCustomerId);

                foreach (CustomerVisitStatus item in customerVisit)
                {
                    lstReason1.SelectedIndex = item.ReasonId.Value;
                    txtBxRemark.Text = item.Remark;

                }


            }
            backStatus = false;

        }
        void btnSave_Clicked(object sender, EventArgs e)
        {


            try
            {
                int count = 0;
                // The save work is queued on the main thread, so the outer try only covers the
                // queueing. The count check happens inside the lambda.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        if (lstReason1.SelectedIndex == 0 || lstReason1.Text == "Select One")
                        {
                            count++;
                        }
                        else
                        {
                            CustomerVisitStatus cusVisit = new CustomerVisitStatus();

                            // Builds the id as prefix + UserId + next number. For example, prefix
                            // "VD", user "U7" and number 15 give "VDU715".
                            cusVisit.VisitDetailNo = GenerateNO();
                            cusVisit.OTNo = Common.intCustomerId;
                            cusVisit.VisitDate = Convert.ToDateTime(Common.strTransactionDate);
                            // One timestamp serves as both CallStartDateTime and CallEndDateTime,
                            // so the recorded call has zero duration.
                            Common.unProductiveCallTime = DateTime.Now;
                            cusVisit.CallStartDateTime = Common.unProductiveCallTime;

                            //flags
                            cusVisit.IsstockCheckDone = false;
                            cusVisit.IscreditEvalDone = false;
                            cusVisit.IsideaDone = false;
                            cusVisit.IsTotalAgreementDone = false;
                            cusVisit.IsImpactDone = false;
                            cusVisit.IsEvaluationDone = false;
                            cusVisit.IsCompetitiveDone = false;
                            cusVisit.IsBusinessDevDone = false;
                            cusVisit.Productive = false;
                            // Stores the list index as the reason id, which the constructor maps
                            // straight back to SelectedIndex.
                            cusVisit.ReasonId = Convert.ToInt32(lstReason1.SelectedIndex);
                            cusVisit.Remark = txtBxRemark.Text;
                            
                            cusVisit.UserId = Common.UserId;
                            cusVisit.Version = Common.AppVersion;
                            // Packs battery percentage and database size into one field, separated
                            // by "/".
                            cusVisit.BatteryLevel = Common.batterypercentage + "/" + Common.strDatabasesize;
                            // The current position is converted through its string form and used
                            // for both start and end coordinates.
                            cusVisit.startGPSLat = float.Parse(Common.gLat.ToString());
                            cusVisit.startGPSLong = float.Parse(Common.glong.ToString());
                            cusVisit.endGPSLat = float.Parse(Common.gLat.ToString());
                            cusVisit.endGPSLong = float.Parse(Common.glong.ToString());
                            cusVisit.CallEndDateTime = Common.unProductiveCallTime;
                            cusVisit.ZENVAROAccId = Common.ZENVAROAccId;
                            customerVisit.Clear();
                            customerVisit.Add(cusVisit);
                            // Advances the stored counter after the id was taken, so the next
                            // GenerateNO call yields a new number.
                            customerMenuVM.updateNextVisitDetailID("NextVisitDetailId");

                        }
                        if (count > 0)
                        {
                            DisplayAlert("", "Please select a reason", "Ok");
                        }
                        if (count == 0)
                        {
                            customerVisitVM.manipulateData(customerVisit);
                            // Only the message differs between a new and an updated status; both
                            // paths then set the flag and leave the page.
                            if (!Common.chkUpdated)
                            {
                                DisplayAlert("", "Successfully Completed", "Ok");
                            }
                            else
                            {
                                DisplayAlert("", "Successfully Updated", "Ok");
                            }
                            Common.isCustomerVisitStatusClick = true;
                            Application.Current.MainPage = new MenuPage();
                        }

                    }

                    catch (Exception ex)
                    {

                    }
                    return;

                });
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Reads config rows for the current user. If several rows exist, the last one determines
        /// the id. If none exist, an alert is shown and the previous value is returned, which is
        /// null on first use.
        /// </summary>
        public string GenerateNO()
        {
            try
            {
                string uch = Common.UserId;
                lconf = confVM.getDetailsFromConfig(uch);
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");
                }
                foreach (TORVANEX.Config item in lconf)
                {
                    strNextCusVisitId = item.NextGroupVisitDetailPrefix.Trim() + Common.UserId + item.NextGroupVisitDetaiId.ToString();
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error in Configuation table", ex.Message, "Ok");
            }
            return strNextCusVisitId;
        }

        /// <summary>
        /// Always returns true, so the system back action is consumed. Navigation happens only when
        /// the user answers Yes in the dialog.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {

                    var result = await this.DisplayAlert("Visit Status", "Do you really want to exit?", "Yes", "No");
                    if (result == true)
                    {

                        Application.Current.MainPage = new MenuPage();

                    }
                    return;


                });
            }
            catch { }
            return true;
        }
        void txtBxRemark_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtBxRemark.Text != null && txtBxRemark.Text != "")
            {
                // Allows letters, digits, space and the listed punctuation. Any other character
                // clears the entire remark, not just the offending character.
                Regex remarkformat = new Regex(@"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$");
                bool isValid = remarkformat.IsMatch(txtBxRemark.Text.ToString());
                if (!isValid)
                {
                    DisplayAlert("Alert", "Invalid Remark", "OK");
                    txtBxRemark.Text = string.Empty;
                }
                else if (txtBxRemark.Text.Length > 100)
                {
                    txtBxRemark.Unfocus();
                }
            }


        }
    }
}
