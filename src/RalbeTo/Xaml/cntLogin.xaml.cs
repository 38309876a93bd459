using System;
using System.IO;
using System.Linq;
using System.Text;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Xml.Linq;
using RalbeTo.Interfaces;
using System.Globalization;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntLogin : ContentPage
    {
        bool initialinfo = false;
        Boolean delIndexfilescomplete;
        Boolean shrinkcomplete;
        Boolean BoolInitalInfo;
        Boolean bllogin;
        byte booInitialSych = 0;
        string StringInitialSych;
        public static bool Sync { get; set; }
        Common commnVM;
        SyncViewModel SyncVM;
        LoginViewModel LoginVM;
        ConfigViewModel configVM;

        public cntLogin()
        {
            InitializeComponent();
            GC.Collect();
            commnVM = new Common();
            LoginVM = new LoginViewModel();
            SyncVM = new SyncViewModel();
            this.Appearing += CntLogin_Appearing;
        }
        /// <summary>
        /// This runs every time the page appears, not only once. Mkdirs has no effect when TMEDB
        /// already exists.
        /// </summary>
        private async void CntLogin_Appearing(object sender, EventArgs e)
        {
            try
            {
                btnLogin.IsEnabled=true;
                var PortablePath = DependencyService.Get<IImeiService>().GetDirectory();
                var dir = new Java.IO.File(new Java.IO.File(PortablePath.ToString() + "/" + "TMEDB"), "");
                dir.Mkdirs();

                var fileexist = new Java.IO.File(dir, "Config.txt");
                if (fileexist.Exists())
                {
                    readXMLFile();
                    if (Common.sOffline == null)
                    {
                        commnVM = new Common();
                        LoginVM = new LoginViewModel();
                        SyncVM = new SyncViewModel();
                    }
                }
                GetInitialInfo();
                if (!BoolInitalInfo)
                {
                    await DisplayAlert("", "Perform first time Synchronization", "Ok");
                    bllogin = false;
                    DateTime objtodate = DateTime.Now;
                    // Only the date part is kept, so the transaction date is stored as midnight.
                    objtodate = objtodate.Date;
                    Common.strTransactionDate = objtodate.ToString();
                    LodingView();
                    Application.Current.MainPage = new cntFirstTimeSync();
                }
                else
                {
                    Common.FirstTimeSync = false;
                    configVM = new ConfigViewModel();
                }

            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                await DisplayAlert("", ex.ToString(), "Ok");
            }
        }

        void readXMLFile()
        {
            var PortablePath = DependencyService.Get<IImeiService>().GetDirectory();
            var dir = new Java.IO.File(new Java.IO.File(PortablePath.ToString() + "/" + "TMEDB"), "");
            var fileName = "";
            fileName = new Java.IO.File(dir, "Config.txt").Path;
            XDocument doc = XDocument.Load(fileName);
            var query = from c in doc.Descendants("Root")
                        select new ConfigDetails()
                        {
                            SyncURL = (string)c.Element("SyncURL"),
                            ID = (string)c.Element("ID"),
                            Name = (string)c.Element("Name"),
                            CompanyName = (string)c.Element("CompanyName")
                        };
            foreach (ConfigDetails objSelectedValues in query)
            {
                // If there are several Root elements, the last one wins. A missing ID element
                // gives 0, which ProcessLogin later treats as "Visit plan unavailable".
                Common.SyncUrl = objSelectedValues.SyncURL; Common.ZENVAROAccId = Convert.ToInt32(objSelectedValues.ID); Common.CompanyName = objSelectedValues.CompanyName;
            }
        }

        public void GetInitialInfo()
        {
            try
            {
                Common.GetDeviceInfo();
                BoolInitalInfo = false;

                // Without a sync URL, no settings lookup is made and BoolInitalInfo stays false,
                // so the page goes to first-time sync.
                if (Common.SyncUrl == null)
                {
                    BoolInitalInfo = false;
                    return;
                }

                LoginVM.GetSettingDetails(Common.IMEINo);

                // Settings exist only for a device whose IMEI is already registered. Only then are
                // the sync flags loaded for ProcessLogin.
                if (LoginVM.sets != null)
                {

                    BoolInitalInfo = true;
                    Common.UserId = LoginVM.sets.UserId;
                    Common.strTransactionDate = LoginVM.sets.TransactionDate.ToString();
                    Common.FirstTimeSync = true;
                    booInitialSych = SyncVM.GetSyncDetails(Common.ZENVAROAccId);
                    StringInitialSych = SyncVM.GetSyncDetailsTwo(Common.ZENVAROAccId);
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }

        async void btnLoginClick(object sender, EventArgs e)
        {
            try
            {
                // These two user names only ever take the maintenance path, because the block
                // always returns and never reaches the normal login.
                if (this.usernameEntry.Text == "madmin" || this.usernameEntry.Text == "12345")
                {
                    // The key changes every ten minutes because only the first digit of the minute
                    // is appended. At 14:37 the hour gives "14" and the minute adds "3", so the
                    // key stays the same from 14:30 to 14:39 on the device's local clock.
                    string sd = DateTime.Now.ToString("yyyyMMddHH") + DateTime.Now.ToString("mm").Substring(0, 1);
                    var encryptedpassword = DependencyService.Get<IImeiService>().ComputeTwoHash(Common.IMEINo, sd);
                    // Slashes and quotes are replaced first, so neither can appear among the
                    // picked characters.
                    encryptedpassword = encryptedpassword.Replace("/", "4");
                    encryptedpassword = encryptedpassword.Replace("\"", "6");
                    // Picks the characters at indices 1, 5, 8, 13, 16 and 18, so the hash must be
                    // at least 19 characters long.
                    encryptedpassword = encryptedpassword.Substring(1, 1) + encryptedpassword.Substring(5, 1) + encryptedpassword.Substring(8, 1) + encryptedpassword.Substring(13, 1) + encryptedpassword.Substring(16, 1) + encryptedpassword.Substring(18, 1);
                    String[] spearator = new String[7];
                    String strDest = encryptedpassword;
                    String strValues = strDest; int count = 0;
                    byte[] bytes = Encoding.UTF8.GetBytes(strValues);
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        byte b = bytes[i];
                        spearator[count] = b.ToString();
                        count++;
                    }
                    // Joins the decimal UTF-8 byte values of the six picked characters. For
                    // example, "ab4c6Z" becomes 97,98,52,99,54,90, which gives "979852995490".
                    String values = String.Join("", spearator[0], spearator[1], spearator[2], spearator[3], spearator[4], spearator[5]);
                    // Keeps the 10 digits after the first two, so "979852995490" becomes
                    // "9852995490". With fewer than 11 digits, the six picked characters
                    // themselves remain the expected password.
                    if (values.Length >= 11)
                    {
                        values = values.Substring(2, 10); encryptedpassword = values;
                    }

                    // An empty or null password returns silently here, with no alert.
                    if (passwordEntry.Text != "")
                    {
                        if (passwordEntry.Text != null)
                        {
                            if (passwordEntry.Text != String.Empty)
                            {
                                if (passwordEntry.Text.Trim() == encryptedpassword)
                                {
                                    Application.Current.MainPage = new busyIndicator();
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Application.Current.MainPage = new cntMaintenance();
                                    });
                                }
                                else
                                {
                                    await DisplayAlert("Alert", "Invalid Password", "OK");
                                }
                            }
                        }
                    }
                    return;
                }
                Common.AppVersion = (lblVersion.Text);
                DateTimeFormatInfo info = new DateTimeFormatInfo();
                if (((System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern.ToString()).Trim().ToUpper() == "MM/DD/YY"))
                {
                    await DisplayAlert("", "Invalid date format, change the PDA Date format to 'MM/DD/YY'", "");
                    bllogin = false;
                    return;
                }
                bllogin = false;
                if (usernameEntry.Text == null || usernameEntry.Text == "")
                {
                    usernameEntry.BackgroundColor = Color.LightPink;
                    bllogin = false;
                    return;
                }
                else
                {
                    usernameEntry.BackgroundColor = Color.White;
                }

                if (passwordEntry.Text == null || passwordEntry.Text == "")
                {
                    passwordEntry.BackgroundColor = Color.LightPink;
                    bllogin = false;
                    return;
                }
                else
                {
                    passwordEntry.BackgroundColor = Color.White;
                }
                Common.strUserName = usernameEntry.Text.Trim();
                var passwrd = passwordEntry.Text.Trim();
                // A result of 0 means unknown user and 1 means wrong password. Any other value
                // lets the login continue.
                int iaccessibility = LoginVM.UserAccessibility(Common.strUserName, passwrd);
                if (iaccessibility == 1)
                {
                    await DisplayAlert("", "Invalid Password", "Ok");
                    bllogin = false;
                    passwordEntry.Text = "";
                    return;
                }
                else if (iaccessibility == 0)
                {
                    await DisplayAlert("", "Invalid Username", "Ok");
                    bllogin = false;
                    usernameEntry.Text = "";
                    passwordEntry.Text = "";
                    return;
                }

                Common.enterdusername = usernameEntry.Text.Trim();

                // ProcessLogin sets bllogin. On its failure branches it may already have replaced
                // MainPage with a sync page.
                ProcessLogin();
                if (bllogin)
                {

                    Common.FirstTimeSync = false;
                    Common.Version = DependencyService.Get<IImeiService>().Getversion();
                    try
                    {
                        // The handler copies each location fix into Common.gLat and Common.glong.
                        // A new handler is attached on every successful login.
                        Common.loc = DependencyService.Get<ILocation>(); Common.loc.locationObtained +=
            (object ss, ILocationEventArgs ee) => { Common.gLat = ee.lat; Common.glong = ee.lng; };
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("", ex.ToString(), "Ok");
                        // The rethrow reaches the outer catch, which reports the exception and
                        // shows a second alert.
                        throw;
                    }

                    // The busy page is set first. MenuPage is queued onto the main thread, so the
                    // busy page can render before the menu replaces it.
                    busyIndicator bsy = new busyIndicator();
                    Application.Current.MainPage = bsy;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new MenuPage();
                        DateTime objtodate = DateTime.Now;
                        objtodate = objtodate.Date;

                        // Any difference between today's date and the stored transaction date,
                        // earlier or later, sends the user to cntSync.
                        if (Convert.ToDateTime(objtodate.ToString()) != Convert.ToDateTime(Common.strTransactionDate))
                        {
                            DisplayAlert("", "Day end synchronization incomplete on : " + Convert.ToDateTime(Common.strTransactionDate).ToString("dd-MMM-yyyy"), "Ok");
                            Common.prevdayend = true;
                            Application.Current.MainPage = new cntSync();
                            return;
                        }
                    });
                }
                else
                {
                    usernameEntry.Text = "";
                    passwordEntry.Text = "";
                    return;
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                await DisplayAlert("", ex.ToString(), "Ok");
            }
        }
        /// <summary>
        /// The common variables are cleared before the settings are reloaded, so a missing settings
        /// row leaves the transaction date null.
        /// </summary>
        public void Inialize()
        {
            try
            {
                InializeCommonVariables();
                initialinfo = true;
                LoginVM.GetSettingDetails(Common.IMEINo);

                if (LoginVM.sets != null)
                {
                    DateTime objtodate = LoginVM.sets.TransactionDate;
                    objtodate = objtodate.Date;
                    Common.strTransactionDate = objtodate.ToString();
                    BoolInitalInfo = true;
                    Common.UserId = LoginVM.sets.UserId;
                    Common.FirstTimeSync = true;
                    booInitialSych = SyncVM.GetSyncDetails(Common.ZENVAROAccId);
                    StringInitialSych = SyncVM.GetSyncDetailsTwo(Common.ZENVAROAccId);
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }
        /// <summary>
        /// Login proceeds only when settings exist and either sync flag reads "Initial". Otherwise
        /// the user is sent to initial or first-time sync, and bllogin stays false.
        /// </summary>
        public void ProcessLogin()
        {
            try
            {
                if (LoginVM.sets != null)
                {

                    if (booInitialSych == 1 || StringInitialSych == "Initial")
                    {
                        Inialize();
                        if (!initialinfo)
                        {
                            return;
                        }
                        // An account id of 0 resets both schedules to "DayEnd". The next attempt
                        // then fails the "Initial" test and goes to initial sync.
                        if (Common.ZENVAROAccId == 0)
                        {
                            SyncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                            SyncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                            booInitialSych = 0; StringInitialSych = "DayEnd";
                            DisplayAlert("", "Visit plan unavailable.Please contact administrator.", "Ok");
                            bllogin = false;
                            initialinfo = false;
                            usernameEntry.Text = "";
                            passwordEntry.Text = "";
                            return;
                        }
                        else
                        {
                            bllogin = true;
                        }
                    }
                    else
                    {
                        DisplayAlert("", "Perform initial synchronization", "Ok");
                        Common.InitialSync = true;
                        bllogin = false;
                        Application.Current.MainPage = new cntInitialSync();
                        LodingView();
                    }
                }
                else
                {
                    DisplayAlert("", "Perform first time  synchronization", "Ok");
                    bllogin = false;
                    Application.Current.MainPage = new cntFirstTimeSync();
                    LodingView();
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }
        public void InializeCommonVariables()
        {
            try
            {
                Common.strTransactionDate = null;
                Common.intDistributionCenterId = 0;
                Common.intSalesRepId = 0;
                Common.strVisitHeaderNo = null;
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }
        /// <summary>
        /// At most one flag is cleared per call, checked in the order MidDaySync, InitialSync,
        /// DayEndSync, FirstTime.
        /// </summary>
        public void LodingView()
        {
            if (Common.MidDaySync)
            {
                Common.MidDaySync = false;
                return;
            }
            if (Common.InitialSync)
            {
                Common.InitialSync = false;
                return;

            }
            if (Common.DayEndSync)
            {
                Common.DayEndSync = false;
                return;
            }
            if (Common.FirstTime)
            {
                Common.FirstTime = false;
            }
        }

        /// <summary>
        /// The process is killed only on Android. On other platforms, confirming does nothing.
        /// </summary>
        async void ColseApp()
        {
            if (await DisplayAlert("Alert!", "Do you really want to exit?", "Yes", "No"))
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                }
            }
        }


        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            ColseApp();
        }

        private void usernameEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Repeats the post-login date check: it shows MenuPage, or cntSync when the transaction
        /// date is not today.
        /// </summary>
        void ty()
        {
            Application.Current.MainPage = new MenuPage();
            DateTime objtodate = DateTime.Now;
            objtodate = objtodate.Date;
            if (Convert.ToDateTime(objtodate.ToString()) != Convert.ToDateTime(Common.strTransactionDate))
            {
                DisplayAlert("", "Day end synchronization incomplete on : " + Convert.ToDateTime(Common.strTransactionDate).ToString("dd-MMM-yyyy"), "Ok");
                Common.prevdayend = true;
                Application.Current.MainPage = new cntSync();
                return;
            }
        }
    }
}
