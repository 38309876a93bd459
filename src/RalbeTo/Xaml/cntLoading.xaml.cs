/*
 * Runs while an offline sync of the TORVANEX scope is in progress, then routes the app according
 * to how the sync ended. The constructor checks the static Common mode flags in the order
 * MidDaySync, InitialSync, DayEndSync, otherwise first-time, and attaches one matching completion
 * handler plus the progress handler to the shared Common.sOffline provider. Each completion
 * handler detaches itself, reports any error, writes sync schedule and history through fresh view
 * models, and replaces Application.Current.MainPage. Inialize and GetRouteSyncHistoryNo set
 * instance flags that the initial-sync handler reads right after calling them. The day-end path
 * writes marker files, deletes transaction data, closes the provider and ends the process.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Android.OS;
using Java.IO;
using Java.Lang;
using RalbeTo.Interfaces;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Exception = System.Exception;
using Thread = Java.Lang.Thread;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntLoading : ContentPage
    {
        private Common commnVM;
        /// <summary>
        /// Result of GetRouteSyncHistoryNo. False means there is no config row or a row has a zero
        /// next-number, and the initial-sync handler then abandons the sync.
        /// </summary>
        private bool rhn;
        private SyncViewModel syncVM;
        private ConfigViewModel configVM;
        private LoginViewModel loginVM;
        /// <summary>
        /// initial is set by Inialize and checked right after it; unauriseduser is read in the
        /// initial-sync handler to reject a user.
        /// </summary>
        private bool initial, delIndexfilescomplete, shrinkcomplete, unauriseduser;
        /// <summary>
        /// True only when no sync-mode flag was set at construction; the progress handler then
        /// shows fixed text instead of the provider's messages.
        /// </summary>
        private bool firstTimeSinch;
        /// <summary>
        /// Holds the schedule values read back at day end, which are compared against 0 and
        /// "DayEnd" before being rewritten.
        /// </summary>
        private byte booInitialSych;
        private string StringInitialSych;
        public cntLoading()
        {
            InitializeComponent();

            // Cleared on every load; each failure path except the first-time one sets it to true
            // again.
            Common.syncfail = false;
            // The handlers are attached to a static provider, so each completion handler removes
            // itself. Otherwise a later cntLoading would still route events to this page.
            Common.sOffline = SyncFactory.GetInstance(SyncScopes.TORVANEX);
            // Only the first set flag counts. For example, with both MidDaySync and DayEndSync
            // true, only the midday handler is attached.
            if (Common.MidDaySync)
            {
                Common.sOffline.SyncProgress += SOffline_SyncProgress;
                Common.sOffline.SyncCompleted += sOffline_SyncMiddayCompleted;
            }
            else if (Common.InitialSync)
            {
                Common.sOffline.SyncCompleted += sOffline_SyncInitCompleted;
                Common.sOffline.SyncProgress += SOffline_SyncProgress;
            }

            else if (Common.DayEndSync)
            {
                Common.sOffline.SyncProgress += SOffline_SyncProgress;
                Common.sOffline.SyncCompleted += sOffline_SyncdayendCompleted;
            }
            else
            {
                firstTimeSinch = true;
                Common.sOffline.SyncProgress += SOffline_SyncProgress;
                Common.sOffline.SyncCompleted += sOffline_SyncFirstCompleted;
            }
            // Each handler stops the indicator on its success path; some failure paths leave it
            // running.
            busyIndi.IsRunning = true;
        }

        /// <summary>
        /// Handles completion when no mode flag was set. Both handlers are detached before anything
        /// else, so no further progress text arrives.
        /// </summary>
        private void sOffline_SyncFirstCompleted(object sender, SiaqodbSyncProvider.SyncCompletedEventArgs e)
        {
            Common.sOffline.SyncCompleted -= sOffline_SyncFirstCompleted;
            Common.sOffline.SyncProgress -= SOffline_SyncProgress;
            busyIndi.IsRunning = false;
            if (e.Error != null)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(e.Error, e.Error.ToString());
                Common.IsBusySync = false;
                // DisplayAlert is not awaited, so the page is replaced immediately after the alert
                // is queued.
                DisplayAlert("", "Synchronization Failed", "Ok");
                Common.FirstTime = true;
                if (Common.MidDaySync)
                {
                    Common.MidDaySync = false;
                }
                else if (Common.InitialSync)
                {
                    Common.InitialSync = false;
                }
                else if (Common.DayEndSync)
                {
                    Common.DayEndSync = false;
                }
                else if (Common.FirstTime)
                {
                    Common.FirstTime = false;
                }
                Application.Current.MainPage = new cntMaintenance();
            }
            else
            {
                Common.IsBusySync = false;
                DisplayAlert("", "Successfully Completed", "Ok");
                Application.Current.MainPage = new cntLogin();
            }
        }

        /// <summary>
        /// Handles InitialSync completion. Only SyncCompleted is detached here, so progress
        /// messages keep updating the label.
        /// </summary>
        private void sOffline_SyncInitCompleted(object sender, SiaqodbSyncProvider.SyncCompletedEventArgs e)
        {
            try
            {
                configVM = new ConfigViewModel();
                loginVM = new LoginViewModel();
                syncVM = new SyncViewModel();
                commnVM = new Common();
                Common.sOffline.SyncCompleted -= sOffline_SyncInitCompleted;
                if (e.Error != null)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e.Error, e.Error.ToString());
                    Common.IsBusySync = false;
                    DisplayAlert("", "Synchronization Failed.", "Ok");
                    // The pair (0, "DayEnd") is written to the account's schedule on every path in
                    // this file where an initial or midday sync is abandoned.
                    syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                    syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                    Common.syncfail = true;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Thread here is Java.Lang.Thread (see the using alias). The sleep runs on
                        // the main thread and holds it for 2 s before the page switches.
                        Thread.Sleep(2000);
                        Application.Current.MainPage = new cntInitialSync();
                    });
                }
                else
                {
                    // Everything that follows touches UI or alerts, so it is posted to the main
                    // thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (Common.InitialSync)
                        {
                            Inialize();
                            if (!initial)
                            {
                                syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new cntLogin();
                                });
                                return;
                            }
                            else if (unauriseduser)
                            {
                                syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");

                                DisplayAlert("", "You are not planned to visit today.Contact administrator", "Ok");
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new cntLogin();
                                });
                                return;
                            }
                            // Must run after loginVM and syncVM exist, because it calls both. It
                            // fills rhn and Common.RouteSyncHistoryNo.
                            GetRouteSyncHistoryNo();
                            if (!rhn)
                            {
                                syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new cntLogin();
                                });
                                return;
                            }
                            // Advances the configured next history number, then records this sync
                            // under the number just built, passing 1. The day-end failure path
                            // passes 5.
                            syncVM.updateSyncHistoryNo();
                            syncVM.insertSyncHistory1(Common.RouteSyncHistoryNo, Common.intDistributionCenterId,
                                Common.strVisitHeaderNo, Common.strTransactionDate, 1);
                            Thread.Sleep(4000);
                            if (!Common.IsBusySync)
                            {
                                Common.IsBusySync = true;
                            }
                            Common.IsBusySync = false;
                            Common.Initialcompltd = true;
                            DisplayAlert("", "Successfully Completed", "Ok");
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Application.Current.MainPage = new MenuPage();
                                busyIndi.IsRunning = false;
                            });
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // This catch covers only the code that runs synchronously. Exceptions thrown
                // inside the posted main-thread callbacks happen later and are not caught here.
                DisplayAlert("", ex.Message.ToString(), "Ok");
            }
        }

        private void GetRouteSyncHistoryNo()
        {
            try
            {
                rhn = true;
                configVM = new ConfigViewModel();
                configVM.getDetailsFromConfig2();
                if (configVM.conf.Count != 0)
                {
                    foreach (var conf in configVM.conf)
                    {
                        if (conf.NextRouteSyncHistory == 0)
                        {
                            DisplayAlert("", "Next visit history number does not exist in the config.Please contact system administrator", "Ok");
                            rhn = false;
                            return;
                        }
                        Common.RouteSyncHistoryNo = conf.RouteSynceHistoryPrefix.Trim() + Common.UserId + conf.NextRouteSyncHistory.ToString();
                    }
                    // loginVM and syncVM must be assigned by the caller before this point.
                    if (loginVM.IsSyncHistoryNoExist(Common.RouteSyncHistoryNo))
                    {
                        syncVM.updateSyncHistoryNo();
                        configVM = new ConfigViewModel();
                        configVM.getDetailsFromConfig2();
                        if (configVM.conf.Count != 0)
                        {
                            foreach (var conf in configVM.conf)
                            {
                                Common.RouteSyncHistoryNo = conf.RouteSynceHistoryPrefix.Trim() + Common.UserId + conf.NextRouteSyncHistory.ToString();
                            }
                        }
                    }
                }
                else
                {
                    DisplayAlert("", "No visit has planned for today.Please contact system administrator", "Ok");
                    rhn = false;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message.ToString(), "Ok");
            }
        }

        /// <summary>
        /// Handles DayEndSync completion. On success it either finishes a midday pass or runs the
        /// day-end wipe sequence; on failure it goes to cntMaintenance.
        /// </summary>
        private void sOffline_SyncdayendCompleted(object sender, SiaqodbSyncProvider.SyncCompletedEventArgs e)
        {
            try
            {
                configVM = new ConfigViewModel();
                loginVM = new LoginViewModel();
                syncVM = new SyncViewModel();
                commnVM = new Common();
                Common.sOffline.SyncCompleted -= sOffline_SyncdayendCompleted;
                // Disables the midday sync button; only the failure path re-enables it.
                Common.MidDaySyncButtonStatus = false;
                if (e.Error != null)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e.Error, e.Error.ToString());
                    Common.MidDaySyncButtonStatus = true;
                    Common.IsBusySync = false;
                    Common.syncfail = true;
                    if (Common.DayEndSync)
                    {
                        // rhn is not consulted here, so the history row with status 5 is inserted
                        // using whatever RouteSyncHistoryNo now holds.
                        GetRouteSyncHistoryNo();
                        syncVM.updateSyncHistoryNo();
                        syncVM.insertSyncHistory1(Common.RouteSyncHistoryNo, Common.intDistributionCenterId,
                            Common.strVisitHeaderNo, Common.strTransactionDate, 5);
                    }
                    DisplayAlert("", "Synchronization Failed", "Ok");
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new cntMaintenance();
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The constructor attaches this handler only when MidDaySync was false.
                        // This branch therefore runs only if that flag has become true by the time
                        // the callback executes.
                        if (Common.MidDaySync)
                        {
                            Inialize();
                            // Stays null when Inialize found no settings row or threw and no
                            // earlier value was set. A non-null value from an earlier run also
                            // passes this check.
                            if (Common.strTransactionDate == null)
                            {
                                syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                                DisplayAlert("", "Visit has changed.Contact System administrator.", "Ok");
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new cntLogin();
                                });
                                return;
                            }
                            busyIndi.IsRunning = false;
                            Common.IsBusySync = false;
                            DisplayAlert("", "Successfully Completed", "Ok");
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Application.Current.MainPage = new MenuPage();
                            });
                        }
                    });

                    // Checked independently of MidDaySync, so both branches run if both flags are
                    // set.
                    if (Common.DayEndSync)
                    {
                        // The whole sequence below runs inside one main-thread callback: write the
                        // marker, wait 10 s, delete the transaction data, close the database, wait
                        // 30 s, write the second marker, wait 20 s, then shut down. The waits are
                        // awaited, so the UI thread keeps redrawing while the sequence runs.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Reads the stored schedule back and rewrites it only when either
                            // value differs from (0, "DayEnd").
                            booInitialSych = syncVM.GetSyncDetails(Common.ZENVAROAccId);
                            StringInitialSych = syncVM.GetSyncDetailsTwo(Common.ZENVAROAccId);
                            if (booInitialSych != 0 || StringInitialSych != "DayEnd")
                            {
                                syncVM.UpdateSyncSchedule(Common.ZENVAROAccId, 0);
                                syncVM.updateSyncScheduleTwo(Common.ZENVAROAccId, "DayEnd");
                            }

                            cretatetextfile();
                            await System.Threading.Tasks.Task.Delay(10000);
                            syncVM.DeleteTransData(Common.UserId);
                            busyIndi.IsRunning = false;
                            if (Common.sOffline != null)
                            {
                                Common.sOffline.Close();
                            }
                            await System.Threading.Tasks.Task.Delay(30000);
                            Deletetrandatatextfile();
                            await System.Threading.Tasks.Task.Delay(20000);
                            ColseApp();
                        });

                        // Set right after the sequence is queued, not when it finishes, so this
                        // text is on screen while the delays run.
                        lblSynInfo.Text = "Sync Finished.Deleting old data.";

                    }

                }
            }
            catch (Exception ex)
            {
                // Stops the indicator, because any of the paths above may have left it running.
                busyIndi.IsRunning = false;
                // A null-reference message gets the termination alert; every other exception is
                // reported, shown to the user, and leads to the maintenance page.
                if (ex.Message == "Object reference not set to an instance of an object.")
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                    DisplayAlert("", "Problem has encountered. Application will terminate.", "Ok");
                }
                else
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                    DisplayAlert("", ex.Message.ToString(), "Ok");
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new cntMaintenance();
                    });
                }
            }
        }

        /// <summary>
        /// The alert has a null accept button and "OK" as cancel, so tapping OK returns false and
        /// leads into the shutdown. On Android it calls the wake-lock service, then kills its own
        /// process, so no code after this runs.
        /// </summary>
        async void ColseApp()
        {
            bool r = await DisplayAlert("", "Successfully Completed. Application will shutdown", null, "OK");

            if (!r)
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    DependencyService.Get<IWakeLock>().wakelocki();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid()); 
                } 
            } 

        }
        /// <summary>
        /// Writes an XML document (declaration, comment, Root/DayEndSyncCompleted with the current
        /// local time) to DirectoryPath/TMEDB/DayEndSyncCompleted.txt. Any earlier copy is deleted
        /// first, so the file holds only the latest time. All exceptions are swallowed, so a failed
        /// write leaves no marker and the day-end sequence carries on.
        /// </summary>
        void cretatetextfile()
        {
            try
            {
                XDocument myxdocuments = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                        new XComment("Day End Sync"),
                            new XElement("Root", new XElement("DayEndSyncCompleted", "Day End Sync Completed Successfullyon:" + DateTime.Now.ToString())));

                var ddbBckup = new Java.IO.File(new Java.IO.File(Common.DirectoryPath + "/TMEDB"), $"DayEndSyncCompleted.txt");
                if (ddbBckup.Exists())
                {
                    ddbBckup.Delete();
                }
                if (!ddbBckup.Exists())
                {
                    ddbBckup.CreateNewFile();
                    ddbBckup.Mkdir();
                    FileWriter w;
                    w = new FileWriter(ddbBckup);
                    w.Write(myxdocuments.ToString());
                    w.Flush();
                    w.Close();
                    myxdocuments.ToString();

                };
            }
            catch { }
        }
        /// <summary>
        /// Same pattern as cretatetextfile, but writes TransDataDeleted.txt. It runs 30 s after the
        /// provider is closed, so the marker follows the deletion of transaction data.
        /// </summary>
        void Deletetrandatatextfile()
        {
            try
            {
                XDocument myxdocuments = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                        new XComment("Delete Trans Data"),
                            new XElement("Root", new XElement("TransDataDeleted", "Transaction data Deleted on:" + DateTime.Now.ToString())));



                var ddbBckup = new Java.IO.File(new Java.IO.File(Common.DirectoryPath + "/TMEDB"), $"TransDataDeleted.txt");
                if (ddbBckup.Exists())
                {
                    ddbBckup.Delete();
                }
                if (!ddbBckup.Exists())
                {
                    ddbBckup.CreateNewFile();
                    ddbBckup.Mkdir();
                    FileWriter w;
                    w = new FileWriter(ddbBckup);
                    w.Write(myxdocuments.ToString());
                    w.Flush();
                    w.Close();
                    myxdocuments.ToString();

                };
            }
            catch { }
        }
        /// <summary>
        /// Handles MidDaySync completion. Success and failure both return to cntSync, so the user
        /// lands back on the sync page either way.
        /// </summary>
        private void sOffline_SyncMiddayCompleted(object sender, SiaqodbSyncProvider.SyncCompletedEventArgs e)
        {
            try
            {
                configVM = new ConfigViewModel();
                loginVM = new LoginViewModel();
                syncVM = new SyncViewModel();
                commnVM = new Common();
                Common.sOffline.SyncCompleted -= sOffline_SyncMiddayCompleted;
                Common.MidDaySyncButtonStatus = false;
                if (e.Error != null)
                {
                    ZENVAROApp.ViewModel.BuggerChecker.ReportException(e.Error, e.Error.ToString());
                    // Re-enables the midday sync button, which was turned off above, so the user
                    // can retry.
                    Common.MidDaySyncButtonStatus = true;
                    Common.IsBusySync = false;
                    DisplayAlert("", "Synchronization Failed", "Ok");
                    Common.syncfail = true;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new cntSync();
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (Common.MidDaySync)
                        {
                            busyIndi.IsRunning = false;
                            // Set only on a successful midday sync.
                            Common.SyncStatusForNonCoverage = true;
                            Common.IsBusySync = false;
                            DisplayAlert("", "Successfully Completed", "Ok");
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Application.Current.MainPage = new cntSync();
                            });
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message.ToString(), "Ok");
            }
        }

        /// <summary>
        /// Runs for every progress event from the provider. In first-time mode the provider's
        /// message is ignored, and each event also marks IsBusySync true.
        /// </summary>
        private void SOffline_SyncProgress(object sender, SiaqodbSyncProvider.SyncProgressEventArgs e)
        {
            if (firstTimeSinch)
            {

                lblSynInfo.Text = "";
                lblSynInfo.Text = "Synchronizing..";
                Common.IsBusySync = true;
            }
            else
            {
                lblSynInfo.Text = "";
                lblSynInfo.Text = e.Message.ToString();
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back button, so the user cannot leave this page
        /// while a sync is running.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Sets initial, then loads settings for Common.IMEINo. When a settings row exists, its
        /// TransactionDate is stored with the time part dropped, so the string holds that day at
        /// midnight in the current culture's format. When no row exists, strTransactionDate keeps
        /// whatever value it had before.
        /// </summary>
        public void Inialize()
        {
            try
            {
                initial = true;
                loginVM.GetSettingDetails(Common.IMEINo);
                if (loginVM.sets != null)
                {
                    var convertedVisitDate = loginVM.sets.TransactionDate.Date;
                    Common.strTransactionDate = convertedVisitDate.ToString();
                }
            }
            catch (Exception ex)
            {
                // The exception is reported and shown in full, but initial is already true, so
                // callers carry on.
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }
    }
}
