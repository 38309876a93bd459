/*
 * Maintenance page that lets an operator mail a diagnostic report, delete the local database
 * folder after an admin password check, or end the process. A report can include a zipped copy of
 * the app's data. Reports go through the IImeiService obtained from DependencyService: a zip
 * method runs first on a worker thread, then sendMail receives the recipient lists, a subject, a
 * body built from Common values, and a flag saying whether to attach the archive.
 * Password-protected actions open an overlay, and its OK handler compares the typed text with
 * PasswordGenerator, which derives a code from the device IMEI and the current time. The
 * IsNormalDelete field, set before the delete overlay opens, decides whether deletion mails the
 * data first. The static chkSendDB flag selects the full zip and is cleared after each completed
 * send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZENVAROApp.ViewModel;
using Java.IO;
using Android.Content;
using Xamarin.Forms;
using RalbeTo.ViewModel;

namespace RalbeTo.Xaml
{
    public partial class cntMaintenance : ContentPage
    {
        /// <summary>
        /// Read by OnOKButtonClicked to decide whether the database is zipped and mailed before
        /// deletion; only btnDeleteDbClick sets it to true, and only after the user confirms.
        /// </summary>
        private bool IsNormalDelete = false;
        /// <summary>
        /// Recipient and carbon-copy lists passed unchanged to every sendMail call; they are filled
        /// once in the constructor.
        /// </summary>
        public List<string> mailSendList;
        public List<string> mailCCList;
        /// <summary>
        /// Static, so its value is shared by every instance of this page; when true, the next send
        /// runs ZipFile and attaches the archive, and a completed send resets it to false.
        /// </summary>
        public static bool chkSendDB = false;
        public cntMaintenance()
        {
            // InitializeComponent must run first so the named controls used by the handlers exist.
            InitializeComponent();
            try
            {

                mailSendList = new List<string>(new string[] {"helpdesk@support.example", "mobile.team@mail.example"
                    , "bug.report@mail.example"
                });
                mailCCList = new List<string>(new string[] { "bug.report@mail.example"
                });
            }
            catch (Exception ex)
            {
                // A failure here is only reported, and construction of the page still completes.
                BuggerChecker.ReportException(ex, ex.Message);
            }
        }

        /// <summary>
        /// Always returns true, which tells the framework the back press was handled, so the system
        /// never pops the page itself. Only when Common.mainm is false does it ask for
        /// confirmation; Yes replaces the whole main page with the login page, and No leaves
        /// everything as it was.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (!Common.mainm)
                {
                    // The alert is awaited inside a main-thread callback because this override
                    // must return its bool synchronously and cannot await.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var result = await DisplayAlert("", "Do you really want to exit?", "Yes", "No");
                        if (result)
                        {
                            Application.Current.MainPage = new cntLogin();
                            Common.mainm = false;
                        }
                    });
                }
            }
            catch
            { }

            return true;
        }

        /// <summary>
        /// Sends a diagnostic mail. The special checkbox zips the data without raw files, and the
        /// static chkSendDB flag zips everything; either one sets withDatabase so sendMail attaches
        /// the archive. If both are set, both zips run in that order.
        /// </summary>
        private async void btnSendReportClick(object sender, EventArgs e)
        {
            try
            {
                // Disabled while the zip and send run so a second tap cannot start an overlapping
                // report; it is enabled again once the result text is shown.
                btnSendReport.IsEnabled = false;
                bool withDatabase = false;
                if (chkSPecial.IsChecked)
                {
                    await Task.Run(() =>
                    {
                        DependencyService.Get<IImeiService>().ZipFileWithoutRaw();
                    });
                    withDatabase = true;
                }
                if (chkSendDB)
                {
                    await Task.Run(() =>
                    {
                        _ = DependencyService.Get<IImeiService>().ZipFile();
                    });
                    withDatabase = true;
                }
                // Shown before the IMEI lookup and the mail so the user sees progress while
                // sendMail runs.
                textBlockProgress.Text = "Connecting...";
                string imei = "";
                // Asks the platform for the IMEI only when Common.IMEINo is empty; only the
                // subject uses this value, while the body prints Common.IMEINo as is, so that line
                // can be blank.
                if (Common.IMEINo == "")
                {
                    imei = DependencyService.Get<IImeiService>().GetImei();
                }
                else
                {
                    imei = Common.IMEINo;
                }

                string mailResult = "";
                // Subject fields are separated by " ! " in the order IMEI, company, local time,
                // then the word Maintenance.
                string strMsgSubject = " ZENVARO Bug Report : " + imei + " ! " + Common.CompanyName + " ! " + DateTime.Now.ToString() +" ! Maintenance" ;
                string strMsgBody = "App Version                :" + Common.AppVersion + Environment.NewLine +
                    "Company Name              : " + Common.CompanyName + Environment.NewLine +
                    "Date & Time               : " + DateTime.Now.ToString() + Environment.NewLine +
                    "IMEINo                    : " + Common.IMEINo + Environment.NewLine +
                    "ZENVAROAccId            : " + Common.ZENVAROAccId.ToString() + Environment.NewLine;

                strMsgBody += "Customer Id               : " + Common.intCustomerId + Environment.NewLine +
                                "Customer Name             : " + Common.CustomerName + Environment.NewLine;
                strMsgBody += "Initial Sync              : " + Common.InitialSync.ToString() + Environment.NewLine +
                                "Mid Day Sync              : " + Common.MidDaySync.ToString() + Environment.NewLine +
                                "Day End Sync              : " + Common.DayEndSync.ToString() + Environment.NewLine +
                                "First Time Sync           : " + Common.FirstTime.ToString() ;
                // Both URLs are Common.SyncUrl plus a slash plus the page name; the service URL
                // also ends with a slash.
                strMsgBody += Environment.NewLine + "Sync Check Page           : " + Common.SyncUrl + "/" + Common.SyncCheckPage +
                                Environment.NewLine + "Sync Service Url          : " + Common.SyncUrl + "/" + Common.SynServicePage + "/";

                // sendMail runs on a worker thread so the UI stays responsive; the string it
                // returns is shown verbatim as the status text.
                mailResult = await Task.Run(() =>
                {
                    return mailResult = DependencyService.Get<IImeiService>().sendMail(mailSendList, mailCCList,
                      strMsgSubject, strMsgBody, withDatabase, true, Common.DirectoryPath);
                });
                textBlockProgress.Text = mailResult;
                btnSendReport.IsEnabled = true;
                // Both selections are cleared after a completed send, so the next report carries
                // no data unless it is chosen again.
                if (chkSPecial.IsChecked)
                {
                    chkSPecial.IsChecked = false;
                }
                if (chkSendDB)
                {
                    chkSendDB = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the zip, lookup or mail step is shown with the full exception
                // text.
                await DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }

        /// <summary>
        /// Clears the special checkbox whenever this handler fires.
        /// </summary>
        private void chkSendDB_Checked(object sender, EventArgs e)
        {
            chkSPecial.IsChecked = false;
        }

        private void chkSPecial_Checked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Asks for confirmation and then kills the current process; on platforms other than
        /// Android, Yes does nothing.
        /// </summary>
        private void btnExitClick(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var result = await DisplayAlert("Alert!", "Do you really want to exit from the system?", "Yes", "No");
                    if (result)
                    {
                        if (Device.OS == TargetPlatform.Android)
                        {
                            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // DisplayAlert is not awaited here, so the handler returns before the alert
                // closes.
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }

        private void btnShortcuttClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Starts the deletion flow that mails the data first. After Yes, it empties the password
        /// box, sets IsNormalDelete to true and shows the password overlay; the password check and
        /// the deletion happen in OnOKButtonClicked.
        /// </summary>
        private void btnDeleteDbClick(object sender, EventArgs e)
        {
            try
            {
                // Reset before the prompt so that a No, or an earlier run, leaves the flag false.
                IsNormalDelete = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var result = await DisplayAlert("Alert!", "Do you really want to delete database?", "Yes", "No");
                    if (result)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            EnteredName.Text = string.Empty;
                            IsNormalDelete = true;
                            overlay.IsVisible = true;
                            EnteredName.Focus();
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
        /// <summary>
        /// Deletes a file, or a directory tree depth first, and returns true only when every
        /// deletion succeeded; a path that does not exist returns false. Children go before their
        /// parent because a directory must be empty to be deleted. A failed child makes the result
        /// false, but the loop still tries the remaining entries.
        /// </summary>
        public static bool delete(Java.IO.File path)
        {
            bool result = true;
            if (path.Exists())
            {
                if (path.IsDirectory)
                {
                    foreach (Java.IO.File child in path.ListFiles())
                    {
                        result &= delete(child);
                    }
                    result &= path.Delete();
                }
                else if (path.IsFile)
                {
                    // A path that exists but is neither a directory nor a file is left in place
                    // and still yields true.
                    result &= path.Delete();
                }
                return result;
            }
            return false;
        }
        private void btnShrinkDbClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Shows the same prompt as btnDeleteDbClick but leaves IsNormalDelete false, so a correct
        /// password deletes the database without mailing a copy first.
        /// </summary>
        private void btnDeleteClick(object sender, EventArgs e)
        {
            try
            {
                IsNormalDelete = false;
                Device.BeginInvokeOnMainThread(async() =>
                {
                    var result = await DisplayAlert("Alert!", "Do you really want to delete database?", "Yes", "No");
                    if (result)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            EnteredName.Text = string.Empty;
                            IsNormalDelete = false;
                            overlay.IsVisible = true;
                            EnteredName.Focus();
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }

        /// <summary>
        /// Closes the overlay without acting; IsNormalDelete keeps whatever value the opening
        /// button set.
        /// </summary>
        private void OnCancelButtonClicked(System.Object sender, System.EventArgs e)
        {
            overlay.IsVisible = false;
        }

        /// <summary>
        /// Runs when the admin password is submitted. Null or blank input does nothing and leaves
        /// the overlay open; otherwise the overlay closes, and a wrong password only shows an
        /// alert.
        /// </summary>
        private async void OnOKButtonClicked(System.Object sender, System.EventArgs e)
        {
            if ((EnteredName.Text != null) && (EnteredName.Text.Trim() != ""))
            {
                overlay.IsVisible = false;


                if (EnteredName.Text.Trim() == PasswordGenerator())
                {
                    // Only the path opened by btnDeleteDbClick mails a full zip first, and here
                    // the attachment flag is passed as true regardless of the checkboxes.
                    if (IsNormalDelete)
                    {
                        await Task.Run(() =>
                        {
                            _ = DependencyService.Get<IImeiService>().ZipFile();
                        });
                        textBlockProgress.Text = "Connecting...";
                        string imei = "";
                        if (Common.IMEINo == "")
                        {
                            imei = DependencyService.Get<IImeiService>().GetImei();
                        }
                        else
                        {
                            imei = Common.IMEINo;
                        }

                        string mailResult = "";
                        string strMsgSubject = " ZENVARO Bug Report : " + imei + " ! " + Common.CompanyName + " ! " + DateTime.Now.ToString() + " ! Maintenance";
                        string strMsgBody = "App Version                :" + Common.AppVersion + Environment.NewLine +
                            "Company Name              : " + Common.CompanyName + Environment.NewLine +
                            "DateTime                  : " + DateTime.Now.ToString() + Environment.NewLine +
                            "IMEINo                    : " + Common.IMEINo + Environment.NewLine +
                            "ZENVAROAccId                  : " + Common.ZENVAROAccId.ToString() + Environment.NewLine;
                        
                        strMsgBody += "IntCustomerId             : " + Common.intCustomerId + Environment.NewLine +
                                                        "CustomerName              : " + Common.CustomerName + Environment.NewLine +
                                                        Environment.NewLine;
                        strMsgBody += "InitialSync               : " + Common.InitialSync.ToString() + Environment.NewLine +
                                                        "MidDaySync                : " + Common.MidDaySync.ToString() + Environment.NewLine +
                                                        "DayEndSync                : " + Common.DayEndSync.ToString() + Environment.NewLine +
                                                        "FirstTime                 : " + Common.FirstTime.ToString();
                        // Unlike the report handlers, this body has no sync check page line.
                        strMsgBody += Environment.NewLine + "SyncServiceUrl            : " + Common.SyncUrl + "/" + Common.SynServicePage + "/";

                        mailResult = await Task.Run(() =>
                        {
                            return DependencyService.Get<IImeiService>().sendMail(mailSendList, mailCCList,
                              strMsgSubject, strMsgBody, true, true, Common.DirectoryPath);
                        });
                        textBlockProgress.Text = mailResult;
                    }
                    // The TMEDB folder under Common.DirectoryPath is removed recursively after the
                    // mail step, so the archive was built from the data before it is gone.
                    File file = new File(Common.DirectoryPath + "/" + "TMEDB");
                    if (file.Exists())
                    {
                        delete(file);
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The cancel label is a single space, so the alert offers effectively one
                        // button; only OK returns true and kills the process on Android.
                        var result = await DisplayAlert("Alert!", "Successfully completed. Application will shutdown", "OK", " ");
                        if (result)
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                            }
                        }
                    });

                }
                else
                {
                    await DisplayAlert("Alert", "Invalid Password", "OK");
                }
            }
        }

        /// <summary>
        /// Derives the admin password from Common.IMEINo and the current local time, so the code
        /// changes when the ten-minute slot changes. The time key is yyyyMMddHH plus the first
        /// digit of the minute: minutes 30 to 39 all give 3, so a code valid at 14:31 still matches
        /// at 14:39 but not at 14:40.
        /// </summary>
        public string PasswordGenerator()
        {
            try
            {
                string SomeMonth = (DateTime.Now.ToString("yyyyMMddHH"));
                string minu = (DateTime.Now.ToString("mm")).Substring(0
                    , 1);
                SomeMonth = SomeMonth + minu;

                // The platform service hashes the IMEI with the time key; "/" and the double quote
                // are replaced by "4" and "6". Then the characters at positions 1, 5, 8, 13, 16
                // and 18 are kept, so the hash must be at least 19 characters long or Substring
                // throws.
                string encPw = DependencyService.Get<IImeiService>().ComputeTwoHash(Common.IMEINo, SomeMonth);
                encPw = encPw.Replace("/", "4");
                encPw = encPw.Replace("\"", "6");
                encPw = encPw.Substring(1, 1) + encPw.Substring(5, 1) + encPw.Substring(8, 1) +
                    encPw.Substring(13, 1) + encPw.Substring(16, 1) + encPw.Substring(18, 1);

                // Each byte of the picked characters is written as its decimal number, and the
                // first six are joined. For example, a character with byte 65 contributes "65", so
                // six two-digit bytes make 12 digits; the step below then keeps the 10 digits
                // starting at index 2, dropping the first byte's digits.
                string[] data = new string[7];
                int i = 0;
                foreach (byte element in Encoding.UTF8.GetBytes(encPw))
                {
                    data[i] = element.ToString();
                    i++;
                }
                string connectionString1 = string.Join("", data[0], data[1], data[2], data[3], data[4], data[5]);
                // If fewer than 11 digits result, the six picked characters are returned instead
                // of the digit string.
                if (connectionString1.Length >= 11)
                {
                    connectionString1 = connectionString1.Substring(2, 10);
                    encPw = connectionString1;
                }
                return encPw;
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers see any failure from the hash or substring steps.
                throw;
            }

        }


        /// <summary>
        /// Only opens the password overlay; the send happens in senddbOnOKButtonClicked.
        /// </summary>
        private void btnSendDatabase_Clicked(object sender, EventArgs e)
        {
            senddboverlay.IsVisible = true;
        }


        private void senddbOnCancelButtonClicked(System.Object sender, System.EventArgs e)
        {
            senddboverlay.IsVisible = false;
        }

        /// <summary>
        /// Null input asks for the password, and blank input does nothing and leaves the overlay
        /// open. A match starts sendmobiledbAsync without awaiting it, so this handler returns
        /// before the mail is sent.
        /// </summary>
        private async void senddbOnOKButtonClicked(System.Object sender, System.EventArgs e)
        {
            if (EnteredNamedb.Text != null)
            {
                if (EnteredNamedb.Text.Trim() != "")
                {
                    senddboverlay.IsVisible = false;
                    if (EnteredNamedb.Text.Trim() == PasswordGenerator())
                    {
                        sendmobiledbAsync();
                    }
                    else
                    {
                        await DisplayAlert("Alert", "Invalid Password", "OK");
                    }
                }
            }
            else
            {
                await DisplayAlert("Alert", "Please enter Mobile Admin Password", "OK");
            }
        }

        /// <summary>
        /// Sends the same report as btnSendReportClick but forces the full zip. The special
        /// checkbox is cleared and chkSendDB is set first, so only the ZipFile branch runs and
        /// withDatabase is always true. Unlike that handler, it does not disable the send button.
        /// </summary>
        public async void sendmobiledbAsync()
        {
            try
            {
                chkSPecial.IsChecked = false;
                chkSendDB = true;
                bool withDatabase = false;
                if (chkSPecial.IsChecked)
                {
                    await Task.Run(() =>
                    {
                        DependencyService.Get<IImeiService>().ZipFileWithoutRaw();
                    });
                    withDatabase = true;
                }
                if (chkSendDB)
                {
                    await Task.Run(() =>
                    {
                        _ = DependencyService.Get<IImeiService>().ZipFile();
                    });
                    withDatabase = true;
                }
                textBlockProgress.Text = "Connecting...";
                string imei = "";
                if (Common.IMEINo == "")
                {
                    imei = DependencyService.Get<IImeiService>().GetImei();
                }
                else
                {
                    imei = Common.IMEINo;
                }

                string mailResult = "";
                string strMsgSubject = " ZENVARO Bug Report : " + imei + " ! " + Common.CompanyName + " ! " + DateTime.Now.ToString() + " ! Maintenance";
                string strMsgBody = "App Version                :" + Common.AppVersion + Environment.NewLine +
                    "Company Name              : " + Common.CompanyName + Environment.NewLine +
                    "Date & Time               : " + DateTime.Now.ToString() + Environment.NewLine +
                    "IMEINo                    : " + Common.IMEINo + Environment.NewLine +
                    "ZENVAROAccId            : " + Common.ZENVAROAccId.ToString() + Environment.NewLine;

                strMsgBody += "Customer Id               : " + Common.intCustomerId + Environment.NewLine +
                                "Customer Name             : " + Common.CustomerName + Environment.NewLine;
                strMsgBody += "Initial Sync              : " + Common.InitialSync.ToString() + Environment.NewLine +
                                "Mid Day Sync              : " + Common.MidDaySync.ToString() + Environment.NewLine +
                                "Day End Sync              : " + Common.DayEndSync.ToString() + Environment.NewLine +
                                "First Time Sync           : " + Common.FirstTime.ToString();
                strMsgBody += Environment.NewLine + "Sync Check Page           : " + Common.SyncUrl + "/" + Common.SyncCheckPage +
                                Environment.NewLine + "Sync Service Url          : " + Common.SyncUrl + "/" + Common.SynServicePage + "/";

                mailResult = await Task.Run(() =>
                {
                    return mailResult = DependencyService.Get<IImeiService>().sendMail(mailSendList, mailCCList,
                      strMsgSubject, strMsgBody, withDatabase, true, Common.DirectoryPath);
                });
                // The status shows sendMail's result; chkSendDB is then cleared so later reports
                // from btnSendReportClick do not attach the archive again.
                textBlockProgress.Text = mailResult;
                if (chkSPecial.IsChecked)
                {
                    chkSPecial.IsChecked = false;
                }
                if (chkSendDB)
                {
                    chkSendDB = false;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
    }
}
