/*
 * Runs the mid-day and day-end sync screens, which are the two pages of a carousel. The
 * constructor fills each page with the last recorded sync of its type: 3 for mid-day and 2 for
 * day-end. When Common.prevdayend is set, only the day-end page is kept. Each sync button checks
 * connectivity and the shared Common.IsBusySync flag, sets the Common mode flags and calls its
 * sync method. That method builds a route sync history number through GetRouteSyncHistoryNo,
 * writes history rows and queues Synchronize on the main thread. The VN field carries the outcome
 * of building the number back to the sync method.
 */
namespace RalbeTo.Xaml
{
    using TORVANEX;
    using System;
    using System.Linq;
    using System.Threading;
    using RalbeTo.ViewModel;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntSync : CarouselPage
    {
        /// <summary>
        /// Created once in the constructor and used for every sync history and schedule read and
        /// write in this class.
        /// </summary>
        private RalbeTo.ViewModel.SyncViewModel syncVM;

        /// <summary>
        /// Every config read here starts from a new instance, so conf holds only the rows from the
        /// latest getDetailsFromConfig2 call.
        /// </summary>
        private RalbeTo.ViewModel.ConfigViewModel configVM;

        /// <summary>
        /// Set by GetRouteSyncHistoryNo. It is true when a number was built and false when there
        /// are no config rows, a next number is zero or an exception is caught. MidDaySync and
        /// DayendSync stop when it is false.
        /// </summary>
        private bool VN;

        /// <summary>
        /// Used here only to check whether a built history number already exists.
        /// </summary>
        private RalbeTo.ViewModel.LoginViewModel loginVM;

        /// <summary>
        /// Holds the schedule values read back during day-end sync. Unless this is 0 and
        /// StringInitialSych is "DayEnd", both are written again.
        /// </summary>
        private byte booInitialSych;

        private string StringInitialSych;
        
        public cntSync()
        {
            this.InitializeComponent();
            this.syncVM = new RalbeTo.ViewModel.SyncViewModel();
            this.configVM = new RalbeTo.ViewModel.ConfigViewModel();
            this.loginVM = new RalbeTo.ViewModel.LoginViewModel();
            // Types 3 and 2 match the history types that MidDaySync and DayendSync insert, so each
            // page shows its own last run.
            this.BindMidDaylastsync();
            this.BindDayEndlastsync();
            this.btnMidSync.IsEnabled = true;
            this.btnEndSync.IsEnabled = true;
            // When prevdayend is set, the mid-day page is removed and the carousel opens on
            // day-end, so only day-end sync can be started.
            bool prevdayend = RalbeTo.ViewModel.Common.prevdayend;
            if (prevdayend)
            {
                // Children.Remove is used to hide MidDaySyncPage
                this.Children.Remove(this.cntMidDaySync);
                this.CurrentPage = this.cntDayEndSync;
            }
        }

        /// <summary>
        /// Returning true consumes the back press at once. The confirmation runs later on the main
        /// thread because this override cannot await DisplayAlert.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Device.BeginInvokeOnMainThread(
                    async() =>
                    {
                        var answer = await DisplayAlert("Sync", "Do you really want to exit?", "Yes", "No");
                        if (answer)
                        {
                            GC.Collect();
                            // "Yes" leaves for MenuPage only when prevdayend is not set. Otherwise
                            // this page stays in place.
                            bool prevdayend = Common.prevdayend;
                            if (!prevdayend)
                            {
                                var menu = new MenuPage();
                                // The menu must have at least two children, because childs[1]
                                // becomes its current page.
                                var childs = ((MultiPage<ContentPage>)menu).Children.ToList();
                                Application.Current.MainPage = menu;
                                ((MultiPage<ContentPage>)menu).CurrentPage = childs[1];
                            }
                        }
                        else
                        {
                            // "No" installs a fresh instance of this page, which rebinds the
                            // last-sync labels and re-enables both buttons.
                            Application.Current.MainPage = new cntSync();
                        }
                    });
            }
            catch
            {
            }
            return true;
        }
         
        private void btnMidSync_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The button stays disabled when sync starts. Each failure path below re-enables
                // it.
                this.btnMidSync.IsEnabled = false;
                // Sync needs both the Common.IsInternet check and the plugin's IsConnected to
                // pass.
                if (Common.IsInternet())
                {
                    if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        // DisplayAlert is not awaited, so the handler returns while the alert is
                        // still shown.
                        base.DisplayAlert("", "No Internet Connection", "Ok");
                        this.btnMidSync.IsEnabled = true;
                    }
                    else
                    {
                        if (!Common.IsBusySync)
                        {
                            // Only the mid-day flag is set. MidDaySync reads it to decide whether
                            // to write a history row.
                            Common.MidDaySync = true;
                            Common.DayEndSync = false;
                            Common.InitialSync = false;
                            Common.FirstTime = false;
                            this.MidDaySync();
                        }
                        else
                        {
                            base.DisplayAlert("", "Please try again in a few minutes.", "Ok");
                            this.btnMidSync.IsEnabled = true;
                            // Clearing the busy flag after the message lets the next tap go
                            // through.
                            Common.IsBusySync = false;
                        }
                    }
                }
                else
                {
                    base.DisplayAlert("", "No Internet Connection", "Ok");
                    this.btnMidSync.IsEnabled = true;
                }
            }
            catch (Exception obj)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(obj, obj.Message);
                base.DisplayAlert("", obj.ToString(), "Ok");
            }
        }

        private void MidDaySync()
        {
            try
            {
                // The outer delegate writes history. The nested BeginInvokeOnMainThread queues
                // table setup and Synchronize as a later main-thread step. The early return on VN
                // false comes before that queueing, so no sync runs in that case.
                Device.BeginInvokeOnMainThread(
                delegate
                {
                    if (Common.MidDaySync)
                    {
                        this.GetRouteSyncHistoryNo();
                        if (!this.VN)
                        {
                            return;
                        }
                        // Inserts a type 3 row with the number just built, then calls
                        // updateSyncHistoryNo. DayendSync calls these two in the opposite order.
                        this.syncVM.insertSyncHistory1(Common.RouteSyncHistoryNo, Common.intDistributionCenterId, Common.strVisitHeaderNo, Common.strTransactionDate, 3);
                        this.syncVM.updateSyncHistoryNo();
                    }
                    Device.BeginInvokeOnMainThread(delegate
                    {
                        // addsyncTables runs before checkdirtyrecords here, while DayendSync calls
                        // them the other way round.
                        PLCommon.addsyncTables();
                        Common.checkdirtyrecords();
                        this.Synchronize();
                    });
                });
            }
            catch
            {
            }
        }

        private void btnEndSync_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.btnEndSync.IsEnabled = false;
                if (Common.IsInternet())
                {
                    if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        base.DisplayAlert("", "No Internet Connection", "Ok");
                        this.btnEndSync.IsEnabled = true;
                    }
                    else
                    {
                        if (!Common.IsBusySync)
                        {
                            Common.MidDaySync = false;
                            Common.DayEndSync = true;
                            Common.InitialSync = false;
                            Common.FirstTime = false;
                            this.DayendSync();
                        }
                        else
                        {
                            base.DisplayAlert("", "Please try again in a few minutes.", "Ok");
                            this.btnEndSync.IsEnabled = true;
                            Common.IsBusySync = false;
                        }
                    }
                }
                else
                {
                    base.DisplayAlert("", "No Internet Connection", "Ok");
                    this.btnEndSync.IsEnabled = true;
                }
            }
            catch (Exception obj)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(obj, obj.Message);
                base.DisplayAlert("", obj.ToString(), "Ok");
            }
        }

        private void DayendSync()
        {
            try
            {
                // Only the plugin's IsConnected decides here.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    base.DisplayAlert("", "No Internet Connection", "Ok");
                }
                else
                {
                    // Sets the same mode flags as the click handler, plus Syncbutton_Email and
                    // MidDaySyncButtonStatus, which the mid-day path never sets.
                    Common.Syncbutton_Email = true;
                    Common.MidDaySync = false;
                    Common.DayEndSync = true;
                    Common.InitialSync = false;
                    Common.FirstTime = false;
                    Common.MidDaySyncButtonStatus = true;
                    Device.BeginInvokeOnMainThread(
                    delegate
                    {
                        if (Common.DayEndSync)
                        {
                            this.GetRouteSyncHistoryNo();
                            if (!this.VN)
                            {
                                return;
                            }
                            // Resets the schedule to 0 and "DayEnd" before updateSyncHistoryNo and
                            // the type 2 history insert.
                            this.syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                            this.syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                            this.syncVM.updateSyncHistoryNo();
                            this.syncVM.insertSyncHistory1(Common.RouteSyncHistoryNo, Common.intDistributionCenterId, Common.strVisitHeaderNo, Common.strTransactionDate, 2);
                        }
                        Device.BeginInvokeOnMainThread(delegate
                        {
                            // Reads the schedule back in a later main-thread step. If either value
                            // differs, both are written again. For example, 1 with "DayEnd" is
                            // rewritten, while 0 with "DayEnd" is left as it is.
                            this.booInitialSych = this.syncVM.GetSyncDetails(Common.ZENVAROAccId);
                            this.StringInitialSych = this.syncVM.GetSyncDetailsTwo(Common.ZENVAROAccId);
                            if (this.booInitialSych != 0 || this.StringInitialSych != "DayEnd")
                            {
                                this.syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                this.syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                            }
                            Common.checkdirtyrecords();
                            PLCommon.addsyncTables();
                            this.Synchronize();
                        });
                    });
                }
            }
            catch
            {
            }
        }

        private void BindMidDaylastsync()
        {
            // When no record comes back, the labels keep their XAML values. Dates show as day,
            // short month name and two-digit year, and the time is in 12-hour form with AM/PM.
            RouteSyncHistory routeSyncHistory = this.syncVM.GetLastSynchBySynchType(3);
            if (routeSyncHistory != null)
            {
                this.txtMTransDate.Text = routeSyncHistory.TransDate.Date.ToString("dd-MMM-yy");
                this.txtMLastDate.Text = routeSyncHistory.PerformedDateTime.Value.ToString("dd-MMM-yy hh:mm tt");
                this.txtMPerformedBy.Text = routeSyncHistory.PerformedBy;
            }
        }

        private void BindDayEndlastsync()
        {
            RouteSyncHistory routeSyncHistory = this.syncVM.GetLastSynchBySynchType(2);
            if (routeSyncHistory != null)
            {
                this.txtDTransDate.Text = routeSyncHistory.TransDate.Date.ToString("dd-MMM-yy");
                this.txtDLastDate.Text = routeSyncHistory.PerformedDateTime.Value.ToString("dd-MMM-yy hh:mm tt");
                this.txtDPerformedBy.Text = routeSyncHistory.PerformedBy;
            }
        }

        private void Synchronize()
        {
            try
            {
                // An account id of 0 gets a message and queues nothing.
                if (Common.ZENVAROAccId != 0)
                {
                    Device.BeginInvokeOnMainThread(
                    delegate
                    {
                        // Sleeps for 2 seconds on the main thread, which holds the UI still before
                        // the loading page replaces this one.
                        Java.Lang.Thread.Sleep(2000);
                        Common.IsBusySync = true;
                        Application.Current.MainPage = new cntLoading();
                        // Only the first reported connection type counts. With an empty list,
                        // FirstOrDefault gives the enum's default value, and that value's name is
                        // compared instead.
                        string connectionType = Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes.FirstOrDefault<Plugin.Connectivity.Abstractions.ConnectionType>().ToString();
                        bool isConnected = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                        int serviceStatus = 1;
                        string serviceState = DependencyService.Get<IImeiService>(DependencyFetchTarget.GlobalInstance).GetServiceState();
                        // On cellular, the offline store syncs only when the service state reads
                        // "Connected"; serviceStatus is always 1, so that term never blocks it.
                        if (connectionType == "Cellular" && isConnected && serviceStatus > 0 && serviceState == "Connected")
                        {
                            Common.sOffline.Synchronize();
                        }
                        else
                        {
                            // Any other connection type syncs with no service-state check.
                            // Cellular with a different service state skips the sync and returns
                            // to this page, as the loading page would wait for a completion that
                            // never comes; IsBusySync is still reset below.
                            if (connectionType != "Cellular")
                            {
                                Common.sOffline.Synchronize();
                            }
                            else
                            {
                                Application.Current.MainPage = this;
                                base.DisplayAlert("", "No Internet Connection", "Ok");
                            }
                        }
                        // The busy flag is cleared in the same delegate that set it, after the
                        // offline sync call returns.
                        Common.IsBusySync = false;
                    });
                }
                else
                {
                    base.DisplayAlert("", "Invalid ZENVARO Account Id", "Ok");
                }
            }
            catch (Exception obj)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(obj, obj.Message);
                base.DisplayAlert("", obj.ToString(), "Ok");
            }
        }

        private void GetRouteSyncHistoryNo()
        {
            try
            {
                // VN starts true, and every failure branch below sets it to false before
                // returning.
                this.VN = true;
                this.configVM = new RalbeTo.ViewModel.ConfigViewModel();
                this.configVM.getDetailsFromConfig2();
                if (this.configVM.conf.Count != 0)
                {
                    foreach (Config config in this.configVM.conf)
                    {
                        // A zero next number stops the loop at once, so no history number is built
                        // from that row or any row after it.
                        if (config.NextRouteSyncHistory == 0m)
                        {
                            base.DisplayAlert("", "Visit history number unavailable.Contact administrator.", "Ok");
                            this.VN = false;
                            return;
                        }
                        // Each pass overwrites the number, so the last config row decides it. For
                        // example, prefix " RS " trims to "RS", and with UserId 12 and
                        // NextRouteSyncHistory 45m the number is "RS1245".
                        Common.RouteSyncHistoryNo = config.RouteSynceHistoryPrefix.Trim() + Common.UserId + config.NextRouteSyncHistory;
                    }
                    // The existence check runs once. A number rebuilt by
                    // checkRouteSyncHistrynumber is not checked again.
                    if (this.loginVM.IsSyncHistoryNoExist(Common.RouteSyncHistoryNo))
                    {
                        this.checkRouteSyncHistrynumber();
                    }
                }
                else
                {
                    // With no config rows, the schedule is reset to 0 and "DayEnd" before the
                    // failure message.
                    this.syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                    this.syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                    base.DisplayAlert("", "Visit plan unavailable.Contact System administrator.", "OK");
                    this.VN = false;
                }
            }
            catch (Exception obj)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(obj, obj.Message);
                // An exception also sets VN to false, so the calling sync method stops instead of
                // using a partly built number.
                this.VN = false;
                base.DisplayAlert("", obj.ToString(), "OK");
            }
        }

        private void checkRouteSyncHistrynumber()
        {
            try
            {
                // Calls updateSyncHistoryNo and then waits 3 seconds on the calling thread, which
                // is the main thread in both sync paths. It then reloads config and rebuilds the
                // number with the same formula. Unlike GetRouteSyncHistoryNo, it has no zero check
                // and never changes VN.
                this.syncVM.updateSyncHistoryNo();
                Java.Lang.Thread.Sleep(3000);
                this.configVM = new RalbeTo.ViewModel.ConfigViewModel();
                this.configVM.getDetailsFromConfig2();
                if (this.configVM.conf.Count != 0)
                {
                    foreach (Config config in this.configVM.conf)
                    {
                        // As in GetRouteSyncHistoryNo, the last config row decides the number.
                        Common.RouteSyncHistoryNo = config.RouteSynceHistoryPrefix.Trim() + Common.UserId + config.NextRouteSyncHistory;
                    }
                }
            }
            catch (Exception obj)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(obj, obj.Message);
                base.DisplayAlert("", obj.ToString(), "Ok");
            }
        }

        private void imgRMidDaySync_Tapped(object sender, EventArgs e)
        {
            // The image taps move the carousel between its two pages.
            this.CurrentPage = this.cntDayEndSync;
        }

        private void imgLDayEndSync_Tapped(object sender, EventArgs e)
        {
            this.CurrentPage = this.cntMidDaySync;
        }
    }
}
