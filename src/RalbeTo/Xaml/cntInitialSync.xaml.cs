/*
 * Runs the first full synchronization of the local offline database and, if that sync throws,
 * sends the database and a diagnostic report by mail, then offers to shut the app down. The
 * constructor shows the last type-1 sync, and the button handler checks connectivity and the
 * shared Common.IsBusySync flag. It then sets the sync-mode flags on Common and calls Synchronize,
 * which queues the work on the main thread. On success the app's main page becomes cntLoading; on
 * an exception, SendmobileDBAsync closes and zips the database, mails it, and prompts for
 * shutdown.
 */
using System;
using Java.Security;
using Java.IO;
using System.Collections.Generic;
using ZENVAROApp.ViewModel;
using RalbeTo.ViewModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Diagnostics;
using Android.Content;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Battery;
using Plugin.Battery.Abstractions;
using Plugin.Connectivity.Abstractions;
using Plugin.DeviceInfo.Abstractions;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntInitialSync : ContentPage
    {

        /// <summary>
        /// Supplies the last-sync record shown in the labels and updates the sync schedule before
        /// each run.
        /// </summary>
        SyncViewModel syncVM;
        ConfigViewModel configVM;
        LoginViewModel loginVM;

        /// <summary>
        /// Static, so all instances of this page share it; it is set true just before zipping and
        /// reset to false after mailing.
        /// </summary>
        public static bool chkSendDB = false;
        /// <summary>
        /// Recipient lists filled in the constructor and passed unchanged to the platform sendMail
        /// call in the recovery path.
        /// </summary>
        public List<string> mailSendList;
        public List<string> mailCCList;


        public cntInitialSync()
        {
            InitializeComponent();
           
            configVM = new ConfigViewModel();
            loginVM = new LoginViewModel();
            syncVM = new SyncViewModel();
            // Must run after syncVM is created, because it reads the last sync record from it.
            Bindlastsync();
            // Starts enabled; the click handler disables it and re-enables it on each early exit.
            btnIniSync.IsEnabled = true;

            try
            {
                mailSendList = new List<string>() { "helpdesk@vendor.example"};

                mailCCList = new List<string>() { "bug.report@vendor.example", "mobile.dev@vendor.example" };
            }

            catch (Exception ex) {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
            }
        }

        private void Bindlastsync()
        {
            try
            {
                // Only the type-1 record is shown; if none exists, the three labels keep whatever
                // text the XAML gave them.
                var lastSale = syncVM.GetLastSynchBySynchType(1);
                if (lastSale != null)
                {
                    txtITransDate.Text = lastSale.TransDate.Date.ToString("dd-MMM-yy");
                    // If PerformedDateTime has no value, .Value throws InvalidOperationException,
                    // which the catch below reports and shows in an alert.
                    txtILastDate.Text = lastSale.PerformedDateTime.Value.ToString("dd-MMM-yy hh:mm tt");
                    txtIPerformedBy.Text = lastSale.PerformedBy;
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);

                // The alert is not awaited, so construction finishes while it is displayed.
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }

        private void btnIniSync_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so repeated taps cannot start a second sync while this one is
                // being checked.
                btnIniSync.IsEnabled = false;
                // Two checks must both pass, Common.IsInternet and the plugin's IsConnected; if
                // either fails, the same alert is shown and the button is re-enabled.
                if (Common.IsInternet())//check internet connection
                {
                    //connection available
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        DisplayAlert("", "No Internet Connection", "Ok");
                        btnIniSync.IsEnabled = true;
                        return;
                    }

                    if (!Common.IsBusySync)
                    {
                        // These mode flags are later written into the mail report, so only
                        // InitialSync is true for a run started here.
                        Common.MidDaySync = false;
                        Common.DayEndSync = false;
                        Common.InitialSync = true;
                        Common.FirstTime = false;
                        Common.syncfail = false;
                        Synchronize();
                    }
                    else
                    {
                        DisplayAlert("", "Please try again in a few minutes.", "Ok");
                        // The busy path clears IsBusySync, so the next tap after the alert can
                        // proceed.
                        Common.IsBusySync = false;
                        btnIniSync.IsEnabled = true;
                        return;
                    }
                    
                }
                else//no connection
                {
                    DisplayAlert("", "No Internet Connection", "Ok");
                    btnIniSync.IsEnabled = true;
                }

            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }


        private void Synchronize()
        {
            try
            {
                // The handler returns before this lambda runs, so exceptions thrown inside it
                // reach the inner catch, not the outer one or the click handler's.
                Device.BeginInvokeOnMainThread(() =>
                {

                    try
                    {
                        // These preparation steps run before the busy check, so they execute even
                        // when another sync holds the flag.
                        PLCommon.addsyncTables();
                        syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 1);
                        syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "Initial");
                        Common.checkdirtyrecords();
                        if (!Common.IsBusySync)
                        {
                            Common.IsBusySync = true;
                            var synced = false;

                            var connType = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault().ToString();
                            var internet = CrossConnectivity.Current.IsConnected;
                            int check = 1;
                            var test = Xamarin.Forms.DependencyService.Get<IImeiService>().GetServiceState();
                            // Cellular syncs only when the service state is "Connected"; any other
                            // connection type, for example WiFi, syncs without checking
                            // IsConnected or the state again here.
                            if (connType == "Cellular" &&
                internet != false &&
                check > 0 && test == "Connected")
                            {
                                Common.sOffline.Synchronize();
                                synced = true;
                            }
                            if (connType != "Cellular")
                            {
                                Common.sOffline.Synchronize();
                                synced = true;
                            }

                            Common.IsBusySync = false;

                            // Cellular without a connected service state syncs nothing, so the
                            // loading page, which waits for the sync to complete, is not opened.
                            if (!synced)
                            {
                                DisplayAlert("", "No Internet Connection", "Ok");
                                btnIniSync.IsEnabled = true;
                                return;
                            }
                        }

                        // Also reached when IsBusySync was already set, in which case no sync ran
                        // in this call.
                        Application.Current.MainPage = new cntLoading();

                    }
                    catch (Exception ex)
                    {
                        ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);

                        // Any exception from preparation or sync starts the recovery path; it is
                        // not awaited, so the lambda ends at once.
                        SendmobileDBAsync();
                      

                    }

                });

            }
            catch (Exception)
            {
            }
        }


        public async void SendmobileDBAsync()
        {
            try
            {

                #region close db connection
                // Flushing and closing before zipping means the archive copies the database file
                // after its pending writes.
                var db = Common.sOffline;
                if (db != null)
                {
                    db.Flush();
                    db.Close();
                }
                #endregion close db connection


                btnIniSync.IsVisible = false;
                textBlockProgress.Text = "Restore data in progress,Please wait...";
                chkSendDB = true;
                // Because chkSendDB is set true on the line above, the zip always runs and
                // withDatabase tells sendMail to attach the archive.
                var withDatabase = false;
                if (chkSendDB)
                {
                    // Task.Run keeps zipping and, below, mailing off the UI thread while the
                    // progress text stays visible.
                    await Task.Run(() => Xamarin.Forms.DependencyService.Get<IImeiService>().ZipFile());
                    withDatabase = true;

                }

                string strIMEINo;
                // Falls back to the device IMEI for the subject only; the body still prints
                // Common.IMEINo, which may then be blank.
                if (Common.IMEINo == "")
                    strIMEINo = Xamarin.Forms.DependencyService.Get<IImeiService>().GetImei();
                else
                    strIMEINo = Common.IMEINo;

                //send mail
                var mailResult = "";
                // Subject fields are joined with " ! " in this order: identifier, company, local
                // time, reason.
                var strMsgSubject = " ZENVARO Bug Report : " + strIMEINo + " ! " + Common.CompanyName + " ! " + DateTime.Now.ToString() + " ! Maintenance - Initial Sync Recovery";
                var strMsgBody = "App Version                :" + Common.AppVersion + Environment.NewLine
                    + "Company Name              : " + Common.CompanyName + Environment.NewLine
                    + "Date & Time               : " + DateTime.Now.ToString() + Environment.NewLine
                    + "IMEINo                    : " + Common.IMEINo + Environment.NewLine
                    + "ZENVAROAccId            : " + Common.ZENVAROAccId.ToString() + Environment.NewLine;

                strMsgBody = strMsgBody + "Customer Id               : " + Common.intCustomerId + Environment.NewLine
                    + "Customer Name             : " + Common.CustomerName + Environment.NewLine;

                strMsgBody = strMsgBody + "Initial Sync              : " + Common.InitialSync.ToString() + Environment.NewLine
                    + "Mid Day Sync              : " + Common.MidDaySync.ToString() + Environment.NewLine
                    + "Day End Sync              : " + Common.DayEndSync.ToString() + Environment.NewLine
                    + "First Time Sync           : " + Common.FirstTime.ToString();
               

                strMsgBody = strMsgBody + Environment.NewLine
                    + "Sync Check Page           : " + Common.SyncUrl + "/" + Common.SyncCheckPage + Environment.NewLine
                    + "Sync Service Url          : " + Common.SyncUrl + "/" + Common.SynServicePage + "/";

                // The returned text is compared exactly with the success message below; any other
                // text counts as not sent.
                await Task.Run(() => mailResult = Xamarin.Forms.DependencyService.Get<IImeiService>().sendMail(mailSendList, mailCCList,
                    strMsgSubject, strMsgBody, withDatabase, true, Common.DirectoryPath));


                // Only after an exact success message is the TMEDB folder under
                // Common.DirectoryPath deleted recursively; otherwise it is left on disk.
                if (mailResult == "Database has been sent successfully")
                {
                    var sdcard = Android.OS.Environment.ExternalStorageDirectory;
                    var path = Common.DirectoryPath + "/" + "TMEDB";
                    var dir = new Java.IO.File(path);
                    if (dir.Exists())
                    {
                        delete(dir);
                    }
                }
                if (chkSendDB)
                {
                    chkSendDB = false;
                }
                // The completion text and shutdown prompt are shown whether or not the mail
                // succeeded.
                textBlockProgress.Text = "Data Restore completed.";
                Device.BeginInvokeOnMainThread(async () =>
                {
                
                    // With both accept and cancel buttons, DisplayAlert returns true only for OK,
                    // and the process is killed only then and only on Android.
                    var result = await this.DisplayAlert("Alert!", "Data Restore completed. Application will shutdown", "OK", " ");
                    if (result)
                        if (Device.OS == TargetPlatform.Android)
                            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());

                });
}
catch (Exception lException)
{
                // An exception in any step stops the sequence, so chkSendDB and the hidden button
                // keep their current state.
                await this.DisplayAlert("Alert", lException.ToString(), "OK");

}
}


/// <summary>
/// Deletes depth-first, children before their directory, AND-ing each result so one failure makes
/// the whole call return false. Example: a folder with one undeletable file returns false, and the
/// folder itself stays because it is not empty.
/// </summary>
public static bool delete(Java.IO.File path)
{
bool result = true;
if (path.Exists())
{
  if (path.IsDirectory)
  {
      foreach (var child in path.ListFiles())
      {
          result &= delete(child);
      }
      result &= path.Delete();
  }
  else if (path.IsFile)
  {
      result &= path.Delete();

  }
  return result;
}
// A path that does not exist returns false, not true.
return false;


}



}
}
