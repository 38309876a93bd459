/*
 * Runs a Xamarin.Forms page for entering one remark for the current transaction date. The
 * constructor preloads a remark saved today. Button_Clicked checks the text, builds a single
 * ListAMRemark whose id comes from GenerateNextAMRemarkNO, saves it through
 * AMRemarkViewModel.manipulateData and replaces the main page with the menu. The text-changed
 * handler clears input containing characters outside an allowed set. User, account, date and
 * result flags are shared through static Common fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORVANEX;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using RalbeTo.ViewModel;

namespace RalbeTo.Xaml
{
    public partial class cntAMRemark : ContentPage
    {
        SyncViewModel SyncVM;
        LoginViewModel LoginVM;
        ConfigViewModel configVM;
        Common commnVM;
        public ObservableCollection<ListAMRemark> amremarklist;
        AMRemarkViewModel amRemarkVM;
        String strNextRemarkId = "";
        IList<Config> lconf;
        ConfigViewModel confVM;
        public cntAMRemark()
        {
            InitializeComponent();
            commnVM = new Common();
            LoginVM = new LoginViewModel();
            SyncVM = new SyncViewModel();
            amRemarkVM = new AMRemarkViewModel();
            confVM = new ConfigViewModel();
            configVM = new ConfigViewModel();
            // When today already has remarks, the loop leaves the last one's text in the editor.
            if (amRemarkVM.checkStatusToday() > 0)
            {
                amremarklist = amRemarkVM.getTodayStatus();
                foreach (ListAMRemark listAM in amremarklist)
                {
                    AMRemark1.Text = listAM.Remark;
                }
            }
        }

        /// <summary>
        /// Returning true cancels the default back navigation. On "Yes", the asynchronous prompt
        /// installs a new menu and selects its second child page, so the menu needs at least two
        /// children.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await DisplayAlert("AM Remark", "Do you really want to exit?", "Yes", "No"))
                    {
                        MenuPage MP = new MenuPage();
                        List<ContentPage> mpages = MP.Children.ToList();
                        Application.Current.MainPage = MP;
                        MP.CurrentPage = mpages.ElementAt(1);
                    }
                });
            }
            catch
            {

            }
            return true;
        }

        void Button_Clicked(object sender, EventArgs e)
        {

            try
            {
                int count = 0;
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        string remarkText = AMRemark1.Text ?? "";
                        // Trim cannot leave a single space, so only the empty test matters;
                        // together with the null coalescing above it catches null, empty and
                        // whitespace-only text.
                        if (remarkText.Trim() == " " || remarkText.Trim() == "")
                        {
                            count++;
                        }

                        ListAMRemark listAM = new ListAMRemark();
                        amremarklist = new ObservableCollection<ListAMRemark>();

                        // The id is generated before the empty check, so the configuration counter
                        // is updated even when count is 1 and nothing is saved.
                        listAM.RemarkId = GenerateNextAMRemarkNO();
                        // Convert.ToDateTime parses the shared date string using the current
                        // culture, and .Date drops the time part.
                        listAM.VisitDate = Convert.ToDateTime(Common.strTransactionDate).Date;
                        listAM.UserId = Common.UserId;
                        listAM.Remark = AMRemark1.Text;
                        listAM.ZENVAROAccId = Common.ZENVAROAccId;
                        amremarklist.Add(listAM);

                        if (count > 0)
                        {
                            DisplayAlert("", "Please enter a remark", "Ok");
                        }

                        if (count == 0)
                        {
                            amRemarkVM.manipulateData(amremarklist);
                            // chkUpdated is read after manipulateData, so its value at that point
                            // selects the message.
                            if (Common.chkUpdated == false)
                            {
                                DisplayAlert("", "Successfully Completed", "Ok");
                            }
                            else
                            {
                                DisplayAlert("", "Successfully Updated", "Ok");
                            }
                            Common.exitToCF = true;
                            Application.Current.MainPage = new MenuPage();
                        }
                    }
                    catch
                    {
                    }
                });
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Each configuration row builds an id from its trimmed prefix, the user id and its next
        /// number; for example "AR " with user "U7" and number 12 gives "ARU712". Each row also
        /// overwrites Common.amRemarkId and calls updateNextAMRemarkID, so the last row's id is
        /// returned. With no rows, or on an exception, the method shows an alert and returns the
        /// field's previous value, which starts as "".
        /// </summary>
        public string GenerateNextAMRemarkNO()
        {
            try
            {
                string userid = Common.UserId;
                lconf = confVM.getDetailsFromConfig(userid);
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");
                }

                foreach (var lc in lconf)
                {
                    strNextRemarkId = lc.NextRemarkPrefix.Trim() + Common.UserId + lc.NextRemarkId;
                    Common.amRemarkId = strNextRemarkId;
                    amRemarkVM.updateNextAMRemarkID("NextAMRemarkId");
                }
            }
            catch (Exception ex)
            {
                DisplayAlert(ex.Message, "Error in Configuation table", "Ok");
            }
            return strNextRemarkId;


        }

        private void AMRemark_TextChanged(object sender, TextChangedEventArgs e)
        {
            string Cnam = AMRemark1.Text;
            if (Cnam != "" && Cnam != null)
            {
                bool isChar;
                // The whole text must consist of ASCII letters, digits, underscore, space and the
                // listed punctuation: "Met client." passes, while "café" fails and is cleared.
                Regex regAddress = new Regex(@"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'\" + "\"" + "\\* ]*$");
                isChar = regAddress.IsMatch(Cnam);
                if (isChar == false)
                {
                    DisplayAlert("Alert", "Invalid Remark", "OK");
                    AMRemark1.Text = string.Empty;
                    return;
                }
            }

            // Text over 100 characters only removes focus from the editor; the text itself is not
            // shortened.
            if (AMRemark1.Text.Length > 100)
            {
                AMRemark1.Unfocus();
            }
        }
    }
}
