/*
 * A first-run page that ties the device to a sales account and then starts the first
 * synchronization. The Register button looks up the device's details in the background and passes
 * them to TestCallback. TestCallback fills the account fields and static Common state, and writes
 * a config file only when none exists. When the lookup returns account id 0, an overlay collects a
 * remark, sends a registration request and ends the process. The Sync button checks connectivity
 * and the shared busy flag, sets the sync mode flags on Common, and Synchronize starts the sync
 * before swapping the main page for the loading page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.Interfaces;
using RalbeTo.ViewModel;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Java.Net;
using Java.IO;
using Android.OS;
using Plugin.Connectivity;
using Plugin.Media;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class cntFirstTimeSync : ContentPage
    {
        Common cmn;
        bool deviceId;
        private string strSalesrep = "";
        public cntFirstTimeSync()
        {
            InitializeComponent();
            
           // The device identifier is stored on Common because btnReg_Clicked and
           // OnOKButtonClicked read it later.
           Common.DeviceUniqueId = Xamarin.Forms.DependencyService.Get<IImeiService>().GetImei();

            DeviceID.Text = ":" + Common.DeviceUniqueId;
            dt.Text = ":" + DateTime.Now.ToString();
            txtTime.Text = ":" + TimeZoneInfo.Local.DisplayName;
            
            // This stays true only while the page waits; btnSync_Clicked clears it just before the
            // sync starts.
            Common.FirstTimeSync = true;
            btnSync.IsEnabled = true;


           
        }


        //Synchronizing_Clicked
        private void btnSync_Clicked(object sender, EventArgs e)
        {

            // Only null is rejected here; the real gate is Common.ZENVAROAccId, which Synchronize
            // checks and which TestCallback sets from the lookup.
            if (txtSpoAcccId.Text == null)
            {
                DisplayAlert("", "Invalid ZENVARO Account Id", "Ok");
                return;
            }
            // Two checks must both pass: Common.IsInternet and the connectivity plugin's
            // IsConnected.
            if (Common.IsInternet() == true)
            {
                bool isconnected = CrossConnectivity.Current.IsConnected;
                if (isconnected== false)
                {

                    DisplayAlert("", "No Internet Connection", "Ok");
                    return;
                }
                // IsBusySync is set to true inside Synchronize, so a second tap during a running
                // sync lands in the else branch.
                if (Common.IsBusySync == false)
                {
                    // The sync instance is placed on Common and its tables are registered here,
                    // because Synchronize calls Common.sOffline without creating it.
                    Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
                    PLCommon.addsyncTables();

                    // The sync modes are set as one group: first-time on, and the mid-day, day-end
                    // and initial modes off.
                    Common.MidDaySync = false;
                    Common.DayEndSync = false;
                    Common.InitialSync = false;
                    Common.FirstTime = true;
                    Common.FirstTimeSync = false;


                    Synchronize();
                   
                }
                else
                {
                                        DisplayAlert("", "Please try again in a few minutes.", "Ok");
                    // The busy flag is cleared here, so a tap after this message gets past the
                    // check.
                    Common.IsBusySync = false;
                }
            }
            else
            {

                DisplayAlert("", "No Internet Connection", "Ok");
            }
        }
        private void Synchronize()
        {
            try
            {
                    // TestCallback stores the looked-up account id here, and a value of zero is
                    // refused.
                    if (Common.ZENVAROAccId != 0)
                    {

                        // The work is queued on the UI thread because it disables the button,
                        // shows alerts and replaces Application.Current.MainPage.
                        Device.BeginInvokeOnMainThread(() =>
                          {

                                  btnSync.IsEnabled = false;
                                  Common.IsBusySync = true;

                                  var mAdapter = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault();
                                bool isconnected = CrossConnectivity.Current.IsConnected;
                                 int siqnallevel = 1;

                                  string serviceState= Xamarin.Forms.DependencyService.Get<IImeiService>().GetServiceState();
                                  // On a cellular link, sync runs only when the native service
                                  // state reads "Connected". On any other adapter it runs without
                                  // that check. On cellular without that state nothing is synced,
                                  // so this page stays, as the loading page would wait for a
                                  // completion that never comes.
                                  if (mAdapter.ToString() == "Cellular" && isconnected!=false 
                                      && siqnallevel > 0 && serviceState== "Connected")
                                  {
                                      Common.sOffline.Synchronize();
                                  }
                                  else if (mAdapter.ToString() != "Cellular")
                                  {
                                      Common.sOffline.Synchronize();
                                  }
                                  else
                                  {
                                      // The flag and the button are restored, so the user can try
                                      // Sync again.
                                      Common.IsBusySync = false;
                                      btnSync.IsEnabled = true;
                                      DisplayAlert("", "No Internet Connection", "Ok");
                                      return;
                                  }
                                  // The loading page opens after the sync has started; it
                                  // subscribes to the completion, which reaches this thread
                                  // later. This page's controls are then no longer on screen.
                                  Application.Current.MainPage = new RalbeTo.Xaml.cntLoading();


                                  // This is reset right after Synchronize returns.
                                  Common.FirstTime = false;

                          });
                    }
                    else
                    {
                        DisplayAlert("", "Invalid ZENVARO Account Id", "Ok");
                    }

            }
            catch (Exception ex)
            {
                // Only exceptions thrown while queueing the work reach this catch, because the
                // queued lambda runs later.
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }

        private void btnReg_Clicked(object sender, EventArgs e)
        {

            try
            {

                // The busy overlay is shown at once, before the queued lookup starts.
                this.busyover.IsVisible = true;
                actBusy.IsRunning = true;
                // The lookups run through Task.Run and are awaited, so the UI thread stays free
                // while the native call blocks.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                    if (Common.IsInternet() == true)
                    {
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            this.busyover.IsVisible = false;
                            await DisplayAlert("", "No Internet Connection", "Ok");
                            return;
                        }
                        this.btnRegister.IsEnabled = false;

                        // The lookup uses IMEINo when it is set and DeviceUniqueId otherwise; when
                        // both are null, the lookup is passed null.
                        if(Common.IMEINo==null && Common.DeviceUniqueId != null)
                        {
                            var rec = await Task.Run(() => DependencyService.Get<IGetDeviceData>().getDeviceDetails(Common.DeviceUniqueId));
                            // TestCallback is async void and is not awaited, so the overlay below
                            // may hide while its alert is still open.
                            TestCallback(rec);

                        }
                        if (Common.IMEINo != null)
                        {

                            var rec = await Task.Run(() => DependencyService.Get<IGetDeviceData>().getDeviceDetails(Common.IMEINo));
                            TestCallback(rec);

                        }
                        if (Common.IMEINo == null && Common.DeviceUniqueId == null)
                        {
                            var rec = await Task.Run(() => DependencyService.Get<IGetDeviceData>().getDeviceDetails(Common.IMEINo));
                            TestCallback(rec);
                        }
                        this.busyover.IsVisible = false;
                        this.btnRegister.IsEnabled = true;
                    }
                    else
                    {
                        this.busyover.IsVisible = false;
                        await DisplayAlert("", "No Internet Connection", "Ok");
                    }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup hides the overlay and re-enables Register, so the user
                        // can try again.
                        this.busyover.IsVisible = false;
                        this.btnRegister.IsEnabled = true;
                        ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                        await DisplayAlert("", ex.ToString(), "Ok");
                    }
                });
            }
            catch (Exception ex)
            {
                this.btnRegister.IsEnabled = true;
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "");
            }
        }

        async private void TestCallback(IMEData im)
        {

            try
            {
                // An account id of 0 opens the remark overlay instead of filling the fields;
                // OnOKButtonClicked then sends the registration request.
                if (im.SalesrepaccId == 0)
                {
                    this.overlay.IsVisible = true;
                     return;
                }

                DateTime date = DateTime.Now;
                // DateTime.Now is already local, so this gives the same time, and the date is
                // formatted year/month/day. In .NET, the "/" is replaced by the current culture's
                // date separator.
                DateTime testDateUtc = date.ToLocalTime();

                string transDate = testDateUtc.ToString("yyyy/MM/dd");

                txtSpoAcccId.Text = im.SalesrepaccId.ToString();
                // Setting this nonzero id is what later lets Synchronize proceed.
                Common.ZENVAROAccId = im.SalesrepaccId;
               
                Common.strTransactionDate = transDate;

                Common.SyncUrl = im.SyncURL.ToString();
                Common.CompanyName = im.CompanyName.ToString();
                txtSPOName.Text = im.Name.ToString();
                txtTransDate.Text = Common.strTransactionDate;

                
                // An empty URL stops before the config file is written, but the account id above
                // is already stored.
                if (Common.SyncUrl == "")
                {
                    await DisplayAlert("", "Please enter Sync URL In the Server", "");
                    return;

                }
                // The config holds one Root element with the sync URL, account id, displayed name
                // and company name.
                XDocument doc = new XDocument(
                      new XDeclaration("1.0", "utf-8", "yes"),
                      new XComment("Config Details"),
                      new XElement("Root",
                                    new XElement("SyncURL", Common.SyncUrl.ToString()),
                                    new XElement("ID", Common.ZENVAROAccId.ToString()),
                                    new XElement("Name", txtSPOName.Text),
                                    new XElement("CompanyName", Common.CompanyName))
                      );

                Java.IO.File TMEDB = new Java.IO.File(Common.DirectoryPath + "/TMEDB");
                // Mkdirs creates any missing parent folders under Common.DirectoryPath.
                TMEDB.Mkdirs();
                Java.IO.File file = new Java.IO.File(TMEDB, "Config.txt");

                // The file is written only when it is absent, so an existing Config.txt keeps its
                // earlier values on later registrations.
                if (!file.Exists())
                {
                    file.CreateNewFile();
                    file.Mkdir();
                    Java.IO.FileWriter writer = new Java.IO.FileWriter(file);
                    writer.Write(doc.ToString());
                    writer.Flush();
                    writer.Close();
                }
                var k = doc.ToString();

            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                await DisplayAlert("", ex.ToString(), "");
            }

        }

        void senDeviceID()
        {


        }


        private void checkinternet_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the same two-level check as the Sync button uses, here only reporting
                // the result.
                if (Common.IsInternet() == true)
                {
                    bool isconnected = CrossConnectivity.Current.IsConnected;


                    if (isconnected== false)
                    {
                        DisplayAlert("", "Internet Connection Unavailable", "Ok");
                    }
                    else
                    {
                        DisplayAlert("", "Internet Connection Available", "Ok");
                    }

                }
                else
                {
                    DisplayAlert("", "Internet Connection Unavailable", "Ok");
                }


                var page = Common.SyncUrl + "/" + Common.SyncCheckPage + "/";
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }


        //Exit Button
        private void tnExit_Clicked(object sender, EventArgs e)
        {
            ColseApp();
        }
        async private void ColseApp()
        {
            // The buttons are passed as accept "Cancel" and cancel "Ok", so tapping Ok returns
            // false and tapping Cancel returns true.
            bool answer = await DisplayAlert("", "Do you really want to exit?", "Cancel", "Ok");

            if (answer == false && Device.OS == TargetPlatform.Android)
            {

                // On Android, the app ends by killing its own process rather than by closing the
                // page.
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());

            }

        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
           // Cancel only hides the remark overlay; no request is sent and the fields stay empty.
           this.overlay.IsVisible = false;
        }

        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            this.overlay.IsVisible = false;
            this.busyover.IsVisible = true;

                // A blank remark entry is sent as an empty string rather than null.
                string remark = this.EnteredName.Text == null ? "" : this.EnteredName.Text;
                string mailResult = "";

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The registration call gets the device id, the remark, the company name and
                    // two recipient addresses, and it runs off the UI thread.
                    var rec = await Task.Run(() => DependencyService.Get<IImeiService>().RegisterDevice(Common.DeviceUniqueId, remark, Common.CompanyName, new List<string> { Common.MailMessageTo, "registration@device-support.example" }));
                    mailResult = rec;

                    // The returned text is shown before the process ends, so the user sees the
                    // registration outcome once before the app closes.
                    await DisplayAlert("", mailResult.ToString(), "Ok");
                    if (Device.OS == TargetPlatform.Android)
                    {
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    }

                });
        }

    }
}
