/*
 * Runs the customer-visit menu page: it opens a visit record, sends the user to each visit step's
 * page, and closes the visit when the back button is pressed. Shared state lives in the static
 * ViewModel.Common (customer, user, visit number, GPS, the unplanned flag, sync counters), and
 * each view model here reads or writes the local store. A button counts as enabled only when its
 * Opacity is exactly 1, so dimming a button also disables it. The Opening handler creates today's
 * visit row. The step handlers (stock check, total agreement, shopper, evaluation, ideas) go ahead
 * only when that row exists or the outlet is unplanned. The back handler lists unfinished steps,
 * stamps the call end time and GPS, and may start a sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using TORVANEX;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Plugin.Connectivity;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerMenu : ContentPage
    {
        /// <summary>
        /// Rebuilt on each new call in the Opening handler; it holds the single visit-detail row
        /// passed to manipulateData.
        /// </summary>
        public ObservableCollection<ViewModel.ListGroupVisitDetail> listGroupVisitDetial;
        /// <summary>
        /// Replaced by the result of getTodayStatus when Opening is tapped with a visit already
        /// recorded today; the starting empty collection is not read before that.
        /// </summary>
        public ObservableCollection<ViewModel.CustomerVisitStatus> customerVisit = new ObservableCollection<ViewModel.CustomerVisitStatus>();
        /// <summary>
        /// Recreated in the back handler each time an unplanned visit is read or closed.
        /// </summary>
        private ViewModel.UnplannedVisitViewModel unplannedVM;
        private ViewModel.ConfigViewModel confVM;
        /// <summary>
        /// Reads and closes planned visits, saves the new visit row and advances the visit-number
        /// counter; the back handler replaces it with a fresh instance.
        /// </summary>
        private ViewModel.CustomerMenuViewModel customerMenuVM;
        private ViewModel.CustomerVisitViewModel customerVisitVM;
        /// <summary>
        /// Separate instance that the Opening handler recreates on each click, so the status check
        /// there starts from a new view model.
        /// </summary>
        private ViewModel.CustomerVisitViewModel customerVisitVM1;
        private ViewModel.IdeasViewModel ideasVM;
        /// <summary>
        /// Result of GenerateNextVisitDetailNO, kept in a field so the recursive call inside that
        /// method can overwrite it before the outer call returns it.
        /// </summary>
        private string strNextVisitDetailId = "";
        bool blnChkDailyStock = false;
        private Sqo.Transactions.ITransaction trans = null;
        private IList<Config> lconf;
        /// <summary>
        /// The idea row built in btnIdeas_Clicked; when today already has an idea, it keeps
        /// whatever the previous click left in it.
        /// </summary>
        public ObservableCollection<ViewModel.ListIdeas> listIdeas = new ObservableCollection<ViewModel.ListIdeas>();

        /// <summary>
        /// Builds the page from the static Common state, so creating a new CustomerMenu is how the
        /// other handlers refresh the screen.
        /// </summary>
        public CustomerMenu()
        {
            InitializeComponent();
            confVM = new ViewModel.ConfigViewModel();
            customerVisitVM = new ViewModel.CustomerVisitViewModel();
            ideasVM = new ViewModel.IdeasViewModel();
            customerMenuVM = new ViewModel.CustomerMenuViewModel();
            // Header text comes from the customer chosen before this page opens; a null name just
            // leaves the label empty.
            txtCustomernameTitle.Text = ViewModel.Common.CustomerName;
            txtCustomerOwnernameTitle.Text = ViewModel.Common.OwnerName;
            // Runs before the validate check, so on an unplanned outlet the 0.3 below overrides
            // the 0.5 set there.
            checkUnplannedoutlet();
            // Validate stays dimmed (and so disabled) until the Opening handler sets
            // Common.validate and restores full opacity.
            if (!ViewModel.Common.validate)
            {
                btnValidate.Opacity = 0.3;
            }
        }

        /// <summary>
        /// Dims Opening and Validate below opacity 1 for unplanned outlets, which makes their click
        /// handlers return at once, and hides the owner name and its label.
        /// </summary>
        public void checkUnplannedoutlet()
        {
            try
            {
                // For planned outlets nothing changes and the buttons keep the opacity set in the
                // XAML.
                if (ViewModel.Common.flgunplanned)
                {
                    btnOpening.Opacity = 0.5;
                    btnValidate.Opacity = 0.5;
                    txtCustomerOwnernameTitle.IsVisible = false;
                    lblOwner.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Check Outlet", ex.Message, "OK");
            }
        }

        public void checkDailyItemStock()
        {
            
        }

        public void checkotherfunctions()
        {
        }

        /// <summary>
        /// Takes over the hardware back button and always returns true, so the platform never pops
        /// the page itself; the page is left only by replacing Application.Current.MainPage.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Failures while stopping location updates are ignored, so the exit flow always
            // continues.
            try{
                ViewModel.Common.loc.StopMyLocation();
            } catch (Exception){
            }
            // Clears validate, so the next CustomerMenu starts with Validate dimmed until Opening
            // is tapped again.
            ViewModel.Common.validate = false;
            // A fresh view model, so the visit rows read below come from the store and not from
            // earlier state.
            customerMenuVM = new ViewModel.CustomerMenuViewModel();
            // Unplanned and planned visits are stored apart, with their own read and call-end
            // methods, so the two branches mirror each other with different view models.
            if (ViewModel.Common.flgunplanned)
            {
                try
                {
                    bool? IsstockCheckDone = false;
                    bool? IscreditEvalDone = false;
                    bool? IsTotalAgreementDone = false;
                    bool? IsImpactDone = false;
                    bool? IsEvaluationDone = false;
                    bool? IsCompetitiveDone = false;
                    bool? IsBusinessDevDone = false;
                    bool? IsIdeasDone = false;
                    string positive = "";
                    int? ReasonId = 0;
                    // Loads the unplanned visit rows; when none exist the branch does nothing and
                    // the page stays open.
                    unplannedVM = new ViewModel.UnplannedVisitViewModel();
                    unplannedVM.getUnplannedVisitDetail();
                    // Zero rows skips the prompt entirely, which differs from the planned branch
                    // that still offers to exit.
                    if (unplannedVM.listUnplannedVisitDetail.Count > 0)
                    {
                        // Each row overwrites the flags, so only the last row's values are used.
                        foreach (var dr in unplannedVM.listUnplannedVisitDetail)
                        {
                            IsstockCheckDone = dr.IsstockCheckDone;
                            IsTotalAgreementDone = dr.IsTotalAgreementDone;
                            IsImpactDone = dr.IsImpactDone;
                            IsEvaluationDone = dr.IsEvaluationDone;
                            IsCompetitiveDone = dr.IsCompetitiveDone;
                            IsBusinessDevDone = dr.IsBusinessDevDone;
                            IsIdeasDone = dr.IsIdeasDone;
                            IscreditEvalDone = dr.IscreditEvalDone;
                        }
                        if (ReasonId != 0)
                        {
                            try
                            {
                                GC.Collect();
                                Application.Current.MainPage = new MenuPage();
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        else
                        {
                            // A step counts as unfinished when its flag is false or null; each
                            // unfinished name is appended with a comma and newline, in a fixed
                            // order from stock check to business development.
                            if (IsstockCheckDone == false || IsstockCheckDone == null)
                            {
                                positive = "\n Stock Check";
                            }
                            if (IscreditEvalDone == false || IscreditEvalDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ", \n Credit Evaluation";
                                }
                                else
                                {
                                    positive = "\n Credit Evaluation";
                                }
                            }
                            if (IsIdeasDone == false || IsIdeasDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ", \n Idea";
                                }
                                else
                                {
                                    positive = "\n Idea";
                                }
                            }
                            if (IsTotalAgreementDone == false || IsTotalAgreementDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ", \n Total Agreement";
                                }
                                else
                                {
                                    positive = "\n Total Agreement";
                                }
                            }
                            if (IsImpactDone == false || IsImpactDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ",\n Impact";
                                }
                                else
                                {
                                    positive = "\n Impact";
                                }
                            }
                            if (IsEvaluationDone == false || IsEvaluationDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ",\n Evaluation";
                                }
                                else
                                {
                                    positive = "\n Evaluation";
                                }
                            }
                            if (IsCompetitiveDone == false || IsCompetitiveDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ",\n Competitive Analysis";
                                }
                                else
                                {
                                    positive = "\n Competitive Analysis";
                                }
                            }
                            if (IsBusinessDevDone == false || IsBusinessDevDone == null)
                            {
                                if (positive != "")
                                {
                                    positive = positive + ",\n Business Development";
                                }
                                else
                                {
                                    positive = "\n Business Development";
                                }
                            }
                            // A non-empty text means at least one step is unfinished and the
                            // prompt lists it; otherwise the completed-visit prompt is shown.
                            if (positive != "")
                            {
                                // The dialog is awaited inside a main-thread callback, so
                                // OnBackButtonPressed has already returned true before the user
                                // answers.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    var action =
                                        await DisplayAlert("", "You have not completed following steps: " + positive +
                                                                                    "\n Do You want to exit?", "Yes", "No");
                                    if (action)
                                    {
                                        // Yes closes the call: the end time and the current GPS
                                        // position are written to the unplanned row before the
                                        // menu page replaces this one.
                                        ViewModel.Common.unplannedendTime = DateTime.Now;
                                        unplannedVM = new ViewModel.UnplannedVisitViewModel();
                                        // The coordinates pass through ToString and float.Parse; a
                                        // value whose text float.Parse cannot read throws at this
                                        // point.
                                        unplannedVM.updateUnplannedVisitDetailCallEnd(ViewModel.Common.unplannedendTime, float.Parse(ViewModel.Common.gLat.ToString()), float.Parse(ViewModel.Common.glong.ToString()));
                                        GC.Collect();
                                        Application.Current.MainPage = new MenuPage();
                                        // The unplanned state is cleared only after MainPage is
                                        // switched, so the menu page's constructor still runs with
                                        // flgunplanned set.
                                        ViewModel.Common.flgunplanned = false;
                                        ViewModel.Common.unplannedOutletId = null;
                                        ViewModel.Common.exitToCF = false;
                                    }
                                    else
                                    {
                                        // No builds a new CustomerMenu, which reapplies the header
                                        // and opacity rules from Common.
                                        Application.Current.MainPage = new CustomerMenu();
                                    }
                                });
                            }
                            else
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // All flags true leaves the text empty and lands here; Yes
                                    // closes the call exactly as in the incomplete case.
                                    var action = await DisplayAlert("", "You have completed the visit \n Do You want to exit?", "Yes", "No");
                                    if (action)
                                    {
                                        ViewModel.Common.unplannedendTime = DateTime.Now;
                                        unplannedVM = new ViewModel.UnplannedVisitViewModel();
                                        unplannedVM.updateUnplannedVisitDetailCallEnd(ViewModel.Common.unplannedendTime, float.Parse(ViewModel.Common.gLat.ToString()), float.Parse(ViewModel.Common.glong.ToString()));
                                        GC.Collect();
                                        Application.Current.MainPage = new MenuPage();
                                        ViewModel.Common.flgunplanned = false;
                                        ViewModel.Common.unplannedOutletId = null;
                                        ViewModel.Common.exitToCF = false;
                                    }
                                    else
                                    {
                                        Application.Current.MainPage = new CustomerMenu();
                                    }
                                });
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Covers errors thrown before the dialogs are queued, such as while reading
                    // the unplanned rows.
                    DisplayAlert("", ex.Message, "Ok");
                }
            }
            else
            {
                // The planned branch clears the unplanned state at once, before any prompt or
                // visit check.
                ViewModel.Common.flgunplanned = false;
                ViewModel.Common.unplannedOutletId = null;
                ViewModel.Common.exitToCF = false;

                // Flags default to false, so a step with no row behind it counts as unfinished.
                bool? IsstockCheckDone = false, IscreditEvalDone = false;
                bool? IsTotalAgreementDone = false;
                bool? IsImpactDone = false;
                bool? IsEvaluationDone = false;
                bool? IsCompetitiveDone = false;
                bool? IsBusinessDevDone = false;
                bool? IsIdeasDone = false;
                string positive = "";
                int? ReasonId = 0;
                // Loads today's planned visit rows into listVisitDetail.
                customerMenuVM.getVisitDetail();
                if (customerMenuVM.listVisitDetail.Count > 0)
                {
                    // The last row wins for every flag and for ReasonId.
                    foreach (var dr in customerMenuVM.listVisitDetail)
                    {
                        IsstockCheckDone = dr.IsstockCheckDone;
                        IsTotalAgreementDone = dr.IsTotalAgreementDone;
                        IsImpactDone = dr.IsImpactDone;
                        IsEvaluationDone = dr.IsEvaluationDone;
                        IsCompetitiveDone = dr.IsCompetitiveDone;
                        IsBusinessDevDone = dr.IsBusinessDevDone;
                        IsIdeasDone = dr.IsIdeasDone;
                        ReasonId = dr.ReasonId;
                        IscreditEvalDone = dr.IsCreditEvalDone;
                    }
                    // A non-zero reason marks a non-visit; the page goes straight to the menu with
                    // no checklist prompt and no call-end update.
                    if (ReasonId != 0 && ReasonId != null)
                    {
                        try
                        {
                            GC.Collect();
                            Application.Current.MainPage = new MenuPage();
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    else
                    {
                        // Example: stock check true, credit evaluation false, ideas null and the
                        // rest true gives "\n Credit Evaluation, \n Idea" after the first three
                        // checks, and nothing more is added.
                        if (IsstockCheckDone == false || IsstockCheckDone == null)
                        {
                            positive = "\n Stock Check";
                        }
                        if (IscreditEvalDone == false || IscreditEvalDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ", \n Credit Evaluation";
                            }
                            else
                            {
                                positive = "\n Credit Evaluation";
                            }
                        }
                        if (IsIdeasDone == false || IsIdeasDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ", \n Idea";
                            }
                            else
                            {
                                positive = "\n Idea";
                            }
                        }
                        if (IsTotalAgreementDone == false || IsTotalAgreementDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ", \n Total Agreement";
                            }
                            else
                            {
                                positive = "\n Total Agreement";
                            }
                        }
                        if (IsImpactDone == false || IsImpactDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ",\n Impact";
                            }
                            else
                            {
                                positive = "\n Impact";
                            }
                        }
                        if (IsEvaluationDone == false || IsEvaluationDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ",\n Evaluation";
                            }
                            else
                            {
                                positive = "\n Evaluation";
                            }
                        }
                        if (IsCompetitiveDone == false || IsCompetitiveDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ",\n Competitive Analysis";
                            }
                            else
                            {
                                positive = "\n Competitive Analysis";
                            }
                        }
                        if (IsBusinessDevDone == false || IsBusinessDevDone == null)
                        {
                            if (positive != "")
                            {
                                positive = positive + ",\n Business Development";
                            }
                            else
                            {
                                positive = "\n Business Development";
                            }
                        }
                        // Non-empty means unfinished steps exist, so the prompt lists them before
                        // offering to exit.
                        if (positive != "")
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // The answer is true for the first button ("Yes") and false for
                                // the second.
                                var action = await DisplayAlert("", "You have not completed following steps: " + positive + "\n Do You want to exit?", "Yes", "No");
                                if (action)
                                {
                                    // Stores the end time in Common and writes it, with the
                                    // current GPS coordinates, to today's planned visit row.
                                    ViewModel.Common.callEndTime = DateTime.Now;
                                    customerMenuVM.updateVisitDetailCallEnd(ViewModel.Common.callEndTime, float.Parse(ViewModel.Common.gLat.ToString()), float.Parse(ViewModel.Common.glong.ToString()));
                                    GC.Collect();
                                    Application.Current.MainPage = new MenuPage();
                                    // A sync starts after the menu page is shown, when at least
                                    // two calls were opened since the last sync (Opening
                                    // increments the counter) or Initialcompltd is set.
                                    if (ViewModel.Common.CountForSync >= 2 || ViewModel.Common.Initialcompltd)
                                    {
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            // Prepares the sync table list and the dirty-record
                                            // check in Common before the offline synchronizer
                                            // runs.
                                            PLCommon.addsyncTables();
                                            ViewModel.Common.checkdirtyrecords();
                                            Synchronize();
                                        });
                                        // Resetting the counter here, before the queued sync
                                        // callback runs, starts the count for the next two calls.
                                        ViewModel.Common.CountForSync = 0;
                                    }
                                }
                                else
                                {
                                    // No rebuilds this page so the user can carry on with the
                                    // visit.
                                    Application.Current.MainPage = new CustomerMenu();
                                }
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // Same flow as above with Ok/Cancel buttons: Ok closes the call,
                                // updates the row and may sync.
                                var action = await DisplayAlert("", "You have completed the visit \n Do You want to exit?", "Ok", "Cancel");
                                if (action)
                                {
                                    ViewModel.Common.callEndTime = DateTime.Now;
                                    customerMenuVM.updateVisitDetailCallEnd(ViewModel.Common.callEndTime, float.Parse(ViewModel.Common.gLat.ToString()), float.Parse(ViewModel.Common.glong.ToString()));
                                    GC.Collect();
                                    Application.Current.MainPage = new MenuPage();
                                    if (ViewModel.Common.CountForSync >= 2 || ViewModel.Common.Initialcompltd)
                                    {
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            PLCommon.addsyncTables();
                                            ViewModel.Common.checkdirtyrecords();
                                            Synchronize();
                                        });
                                        ViewModel.Common.CountForSync = 0;
                                    }
                                }
                                else
                                {
                                    Application.Current.MainPage = new CustomerMenu();
                                }
                            });
                        }
                    }
                }
                else
                {
                    // No visit row exists for today; exiting still calls updateVisitDetailCallEnd,
                    // and no sync is started.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var action = await DisplayAlert("", "You have not completed the visit \n Do You want to exit?", "Ok", "Cancel");
                        if (action)
                        {
                            ViewModel.Common.callEndTime = DateTime.Now;
                            customerMenuVM.updateVisitDetailCallEnd(ViewModel.Common.callEndTime, float.Parse(ViewModel.Common.gLat.ToString()), float.Parse(ViewModel.Common.glong.ToString()));
                            GC.Collect();
                            Application.Current.MainPage = new MenuPage();
                        }
                        else
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                    });
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the offline synchronizer once, when the account id is set, the device is online and
        /// no other sync is in progress; errors are reported and shown in a dialog.
        /// </summary>
        void Synchronize()
        {
            try
            {
                // An account id of 0 stops the sync here and only shows an alert.
                if (ViewModel.Common.ZENVAROAccId != 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Both Common.IsInternet and the connectivity plugin must report a
                        // connection; otherwise the callback returns silently.
                        if (ViewModel.Common.IsInternet() && CrossConnectivity.Current.IsConnected)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // IsBusySync is a shared guard in Common; it is set before the
                                // sync and cleared on success or exception, so a second request
                                // while one runs is dropped.
                                if (!ViewModel.Common.IsBusySync)
                                {
                                    ViewModel.Common.IsBusySync = true;
                                    try
                                    {
                                    // Only the first listed connection type is checked;
                                    // FirstOrDefault keeps an empty list from throwing.
                                    string connectionType = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault().ToString();
                                    bool isConnected = CrossConnectivity.Current.IsConnected;
                                    // downSpeed is fixed at 1, so the speed term in the test below
                                    // is always true.
                                    int downSpeed = 1;
                                    // The state string comes from the platform IImeiService;
                                    // cellular sync needs it to be exactly "Connected".
                                    string state=DependencyService.Get<IImeiService>().GetServiceState();
                                    // On cellular, sync runs only when connected and the service
                                    // reports "Connected"; any other first connection type syncs
                                    // with no service check.
                                    if (connectionType == "Cellular" && isConnected == true && downSpeed > 0 && state == "Connected")
                                    {
                                        ViewModel.Common.sOffline.Synchronize();
                                    }
                                    else if (connectionType != "Cellular")
                                    {
                                        ViewModel.Common.sOffline.Synchronize();
                                    }
                                    // Clearing Initialcompltd after a sync means later exits sync
                                    // only once CountForSync reaches 2 again.
                                    ViewModel.Common.IsBusySync = false;
                                    ViewModel.Common.Initialcompltd = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Releasing the guard on failure lets the next exit try
                                        // again.
                                        ViewModel.Common.IsBusySync = false;
                                        ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                                        DisplayAlert("", ex.ToString(), "Ok");
                                    }
                                }
                            });
                        }
                    });
                }
                else
                {
                    // Shown when no account id is set; nothing is synced.
                    DisplayAlert("", "Invalid ZENVARO Account Id", "Ok");
                }
            }
            catch (Exception ex)
            {
                ZENVAROApp.ViewModel.BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("", ex.ToString(), "Ok");
            }
        }

        /// <summary>
        /// Opens the planning page only when the button is at full opacity.
        /// </summary>
        private void btnPlanning_Clicked(object sender, EventArgs e)
        {
            if (btnPlanning.Opacity != 1)
                return;
            Application.Current.MainPage = new cntPlanning();
        }
        /// <summary>
        /// Starts or resumes today's call for the current customer: with a visit already recorded
        /// it reopens the opening page, otherwise it asks to start a call and creates the visit
        /// row.
        /// </summary>
        private void btnOpening_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A new instance on each click, created before the opacity check.
                customerVisitVM1 = new ViewModel.CustomerVisitViewModel();
                // Unplanned outlets dim this button to 0.5 (then 0.3 in the constructor), so the
                // handler returns here for them.
                if (btnOpening.Opacity != 1)
                    return;
                // Opening enables Validate for the rest of this page's life and, through
                // Common.validate, for a rebuilt page until the back button clears it.
                ViewModel.Common.validate = true;
                btnValidate.Opacity = 1;
                // A positive count means today's visit row already exists, so no new row is
                // created.
                int todayStatus = customerVisitVM1.checkVisitStatusToday();
                int reasoniD = 0;
                bool? IsstockCheckDone = false;
                bool? IscreditEvalDone = false;
                bool? IsTotalAgreementDone = false;
                bool? IsImpactDone = false;
                bool? IsCompetitiveDone = false;
                bool? IsBusinessDevDone = false;
                bool? IsEvaluationDone = false;

                if (todayStatus > 0)
                {
                    // Each row read sets the shared visitDetailNo, so the last row's number
                    // becomes the current visit for the later idea and step pages.
                    customerVisit = customerVisitVM1.getTodayStatus(ViewModel.Common.intCustomerId);
                    foreach (var dr in customerVisit)
                    {
                        ViewModel.Common.visitDetailNo = dr.VisitDetailNo;
                        // ReasonId.Value throws on a null reason; the outer catch then shows that
                        // message and no page change happens.
                        reasoniD = dr.ReasonId.Value;
                        string remark = dr.Remark;
                        IsstockCheckDone = dr.IsstockCheckDone;
                        IscreditEvalDone = dr.IscreditEvalDone;
                        IsTotalAgreementDone = dr.IsTotalAgreementDone;
                        IsImpactDone = dr.IsImpactDone;
                        IsCompetitiveDone = dr.IsCompetitiveDone;
                        IsBusinessDevDone = dr.IsBusinessDevDone;
                        IsEvaluationDone = dr.IsEvaluationDone;
                    }
                    // Every step true with reason 0 (a completed visit) goes back to the opening
                    // page.
                    if (reasoniD == 0 && IsstockCheckDone == true && IscreditEvalDone == true && IsTotalAgreementDone == true &&
                        IsImpactDone == true && IsEvaluationDone == true && IsCompetitiveDone == true && IsBusinessDevDone == true)
                    {
                        try
                        {
                            // The busy page is set first and the target page is built in a later
                            // main-thread callback, after the busy page has taken MainPage.
                            Application.Current.MainPage = new busyIndicator();
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Application.Current.MainPage = new cntOpenning();
                            });
                        }
                        catch (Exception ex)
                        {
                            DisplayAlert("", ex.Message, "Ok");
                        }
                    }
                    // A non-zero reason or any step false also reopens the opening page.
                    if (reasoniD != 0 || IsstockCheckDone == false || IscreditEvalDone == false || IsTotalAgreementDone == false ||
                        IsImpactDone == false || IsEvaluationDone == false || IsCompetitiveDone == false || IsBusinessDevDone == false)
                    {
                        try
                        {
                            Application.Current.MainPage = new busyIndicator();
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Application.Current.MainPage = new cntOpenning();
                            });
                        }
                        catch (Exception ex)
                        {
                            DisplayAlert("", ex.Message, "Ok");
                        }
                    }
                    // A non-zero reason with every step false also meets the condition above, so
                    // this dialog runs along with the navigation that block has already queued; Ok
                    // opens the opening page and Cancel rebuilds this menu.
                    if (reasoniD != 0 && IsstockCheckDone == false && IscreditEvalDone == false && IsTotalAgreementDone == false &&
                        IsImpactDone == false && IsEvaluationDone == false && IsCompetitiveDone == false && IsBusinessDevDone == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var action = await DisplayAlert("", "You have given a non-visit reason", "Ok", "Cancel");
                            if (action)
                            {
                                Application.Current.MainPage = new busyIndicator();
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new cntOpenning();
                                });
                            }
                            else
                            {
                                Application.Current.MainPage = new CustomerMenu();
                            }
                        });
                    }
                }
                else
                {
                    // No visit today: the user confirms starting a call before any row is written.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var action = await DisplayAlert("Alert!", "Do you want to make a call?", "Ok", "Cancel");
                        if (action)
                        {
                            // Counts opened calls; the back handler syncs once this reaches 2.
                            ViewModel.Common.CountForSync++;
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    // The start time is kept in Common and also stored as the
                                    // row's CallStartDateTime.
                                    ViewModel.Common.openingStartTime = DateTime.Now;
                                    listGroupVisitDetial = new ObservableCollection<ViewModel.ListGroupVisitDetail>();
                                    ViewModel.ListGroupVisitDetail listVisitDet = new ViewModel.ListGroupVisitDetail();
                                    // The visit number comes from the config counter, skipping
                                    // numbers already in the store.
                                    listVisitDet.VisitDetailNo = GenerateNextVisitDetailNO();
                                    listVisitDet.OTNo = ViewModel.Common.intCustomerId;
                                    // Converts the transaction date text held in Common; text
                                    // Convert.ToDateTime cannot read throws, and the empty catch
                                    // below then drops the whole call start with no row saved.
                                    listVisitDet.VisitDate = Convert.ToDateTime(ViewModel.Common.strTransactionDate);
                                    listVisitDet.CallStartDateTime = ViewModel.Common.openingStartTime;
                                    listVisitDet.IsstockCheckDone = false;
                                    listVisitDet.IsCreditEvalDone = false;
                                    listVisitDet.IsTotalAgreementDone = false;
                                    listVisitDet.IsImpactDone = false;
                                    listVisitDet.IsEvaluationDone = false;
                                    listVisitDet.IsCompetitiveDone = false;
                                    listVisitDet.IsBusinessDevDone = false;
                                    listVisitDet.Productive = false;
                                    listVisitDet.ReasonId = null;
                                    listVisitDet.Remark = null;
                                    listVisitDet.UserId = ViewModel.Common.UserId;
                                    listVisitDet.Version = ViewModel.Common.AppVersion;
                                    // Stored as battery percentage and database size joined by a
                                    // slash, for example "80/12" from 80 and 12.
                                    listVisitDet.BatteryLevel = ViewModel.Common.batterypercentage + "/" + ViewModel.Common.strDatabasesize;
                                    listVisitDet.CallEndDateTime = null;
                                    // The start GPS is captured here; the back handler writes the
                                    // end GPS when the call closes.
                                    listVisitDet.startGPSLat = float.Parse(ViewModel.Common.gLat.ToString());
                                    listVisitDet.startGPSLong = float.Parse(ViewModel.Common.glong.ToString());
                                    listVisitDet.ZENVAROAccId = ViewModel.Common.ZENVAROAccId;
                                    listGroupVisitDetial.Add(listVisitDet);
                                    // Saves the new row, with every step flag false, no reason and
                                    // no end time.
                                    customerMenuVM.manipulateData(listGroupVisitDetial);
                                    // Advances the config counter after the number is used, so the
                                    // next call gets the next number.
                                    customerMenuVM.updateNextVisitDetailID("NextVisitDetailId");

                                    // Busy page first, then the opening page from a later
                                    // main-thread callback.
                                    Application.Current.MainPage = new busyIndicator();
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Application.Current.MainPage = new cntOpenning();
                                    });
                                }
                                catch (Exception ex)
                                {
                               }
                            });
                        }
                        else
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                    });
                }

            }
            catch (Exception ex)
            {
                DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Builds a visit number from the config row: trimmed prefix, then user id, then counter.
        /// For example, prefix "V " with user 12 and counter 7 gives "V127". If that number already
        /// exists, the counter is advanced and the method calls itself, which overwrites the
        /// strNextVisitDetailId field until an unused number is found.
        /// </summary>
        public string GenerateNextVisitDetailNO()
        {
            try
            {
                // Reloads config for the current user on each call, so a recursive call sees the
                // counter that updateNextVisitDetailID just advanced.
                confVM = new ViewModel.ConfigViewModel();
                confVM.getDetailsFromConfig(ViewModel.Common.UserId);
                // With no config rows, the alert is shown and the loop below does nothing, so the
                // field's previous value is returned.
                if (confVM.conf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "Ok");
                }
                foreach (var obvData in confVM.conf)
                {
                    // With more than one config row, each one overwrites the field and the last
                    // row's number is returned.
                    strNextVisitDetailId = obvData.NextGroupVisitDetailPrefix.Trim() + ViewModel.Common.UserId + obvData.NextGroupVisitDetaiId;
                    // A true result means the number is taken; after the recursive call the outer
                    // loop carries on, but the field already holds the number the deeper call
                    // found.
                    if (customerMenuVM.checkVisitDetailNo(strNextVisitDetailId))
                    {
                        customerMenuVM.updateNextVisitDetailID("NextVisitDetailId");
                        GenerateNextVisitDetailNO();
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error in Configuation table", ex.Message, "Ok");
            }
            // The field is returned rather than a local, so the deepest recursive result is what
            // callers get.
            return strNextVisitDetailId;
        }

        /// <summary>
        /// Opens the stock check page once today's visit exists or the outlet is unplanned;
        /// otherwise the user is told to start a call first.
        /// </summary>
        async void btnStockCheck_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (btnStockCheck.Opacity != 1)
                    return;
                // Refreshes listCustomerVisitStatus on the shared view model; the return value is
                // not used.
                customerVisitVM.getTodayStatus(ViewModel.Common.intCustomerId);
                if (customerVisitVM.listCustomerVisitStatus.Count > 0)
                {
                    // Stock check and credit evaluation share one page, so both start times are
                    // stamped together.
                    ViewModel.Common.stockCheckStartDateTime = DateTime.Now;
                    ViewModel.Common.creditEvalStartDateTime = DateTime.Now;

                    Application.Current.MainPage = new busyIndicator();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new cntStockcheck();
                    });
                }
                else
                { 
                    // Unplanned outlets need no visit row and go straight to the page.
                    if (ViewModel.Common.flgunplanned)
                    {
                        ViewModel.Common.stockCheckStartDateTime = DateTime.Now;
                        ViewModel.Common.creditEvalStartDateTime = DateTime.Now;
                        Application.Current.MainPage = new busyIndicator();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage = new cntStockcheck();
                        });
                    }
                    else
                    {
                        // Both answers rebuild this page; the dialog only informs the user.
                        var action = await DisplayAlert("Alert!", "You have to make a call first", "Ok", "Cancel");
                        if (action)
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                        else
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Records an idea start for today's visit and opens an external app the user picks, then
        /// marks ideas as done on the planned or unplanned visit row. Unlike the other step buttons
        /// it has no opacity check.
        /// </summary>
        async void btnIdeas_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The same visit-exists-or-unplanned rule as the other steps; the two branches
                // below are otherwise the same.
                customerVisitVM.getTodayStatus(ViewModel.Common.intCustomerId);
                if (customerVisitVM.listCustomerVisitStatus.Count > 0)
                {
                    // An idea row is built only when today has none, so repeat clicks do not start
                    // a new idea record.
                    ideasVM.getTodayIdeaStatus(ViewModel.Common.intCustomerId);
                    if (ideasVM.listIdea.Count <= 0)
                    {
                        ViewModel.Common.ideaStartDateTime = DateTime.Now;
                        listIdeas = new ObservableCollection<ViewModel.ListIdeas>();
                        ViewModel.ListIdeas listidea = new ViewModel.ListIdeas();
                        listidea.OTNo = ViewModel.Common.intCustomerId;
                        listidea.VisitDate = Convert.ToDateTime(ViewModel.Common.strTransactionDate);
                        listidea.StartDateTime = ViewModel.Common.ideaStartDateTime;
                        listidea.UserId = ViewModel.Common.UserId;
                        listidea.VisitDetailNo = ViewModel.Common.visitDetailNo;
                        listidea.Active = true;
                        listidea.Syncable = true;
                        listIdeas.Add(listidea);
                    }
                    // These flags are set before the user picks an app, so cancelling the sheet
                    // still marks ideas done below.
                    ViewModel.Common.exitFromIdea = true;
                    ViewModel.Common.isIdeaDone = true;
              // A null destructive button leaves only the two app choices and Cancel; any answer
              // other than the two choices saves nothing and launches nothing.
              var res = await DisplayActionSheet("Choose to open with", "Cancel", null,"OneDrive", "GoogleDrive");
              if(res == "OneDrive"){
                              // The idea row is saved before the app is launched, whichever of the
                              // two choices is taken.
                              ViewModel.Common.tempideaval = true;
              ideasVM.manipulateData(listIdeas);
 try
                        {
            await Launch("com.microsoft.skydrive");
                        }
                        catch
                        {
                            await DisplayAlert("", "Please install the apps from the store", "Ok");
                        }
              }
              else if(res == "GoogleDrive")
              {
                              ViewModel.Common.tempideaval = true;
              ideasVM.manipulateData(listIdeas);

           

                        try
                        {
            await Launch("com.google.android.apps.docs");
                        }
                        catch
                        {
                            await DisplayAlert("", "Please install the apps from the store", "Ok");
                        }
              }
             
                }
                else
                {
                    // Unplanned outlet with no visit row: the same idea flow as above.
                    if (ViewModel.Common.flgunplanned)
                    {
                        ideasVM.getTodayIdeaStatus(ViewModel.Common.intCustomerId);
                         if (ideasVM.listIdea.Count <= 0)
                        {
                            ViewModel.Common.ideaStartDateTime = DateTime.Now;
                            listIdeas = new ObservableCollection<ViewModel.ListIdeas>();
                            ViewModel.ListIdeas listidea = new ViewModel.ListIdeas();
                            listidea.OTNo = ViewModel.Common.intCustomerId;
                            listidea.VisitDate = Convert.ToDateTime(ViewModel.Common.strTransactionDate);
                            listidea.StartDateTime = ViewModel.Common.ideaStartDateTime;
                            listidea.UserId = ViewModel.Common.UserId;
                            listidea.VisitDetailNo = ViewModel.Common.visitDetailNo;
                            listidea.Active = true;
                            listidea.Syncable = true;
                            listIdeas.Add(listidea);
                        }
                        ViewModel.Common.exitFromIdea = true;
                        ViewModel.Common.isIdeaDone = true;
                            
                       var res = await DisplayActionSheet("Choose to open with", "Cancel", null, "OneDrive", "GoogleDrive");
              if(res == "OneDrive"){
                              ViewModel.Common.tempideaval = true;
              ideasVM.manipulateData(listIdeas);
 try
                        {
            await Launch("com.microsoft.skydrive");
                        }
                        catch
                        {
                            await DisplayAlert("", "Please install the apps from the store", "Ok");
                        }
              }
              else if(res == "GoogleDrive")
              {
                              ViewModel.Common.tempideaval = true;
              ideasVM.manipulateData(listIdeas);

           

                        try
                        {
            await Launch("com.google.android.apps.docs");
                        }
                        catch
                        {
                            await DisplayAlert("", "Please install the apps from the store", "Ok");
                        }
              }

                    }
                    else
                    {
                        // Planned outlet with no call: both answers rebuild this page, and nothing
                        // about ideas is saved in this branch.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var action = await DisplayAlert("Alert!", "You have to make a call first", "Ok", "Cancel");
                            if (action)
                            {
                                Application.Current.MainPage = new CustomerMenu();
                            }
                            else
                            {
                                Application.Current.MainPage = new CustomerMenu();
                            }
                        });
                    }
                }

                // The done flag goes to today's planned visit row, or to the unplanned row in the
                // next block, so the back handler's checklist sees ideas as finished.
                if (ViewModel.Common.isIdeaDone)
                {
                    if (!ViewModel.Common.flgunplanned)
                        ideasVM.updateIdeaDoneInVisitDetail();
                }

                if (ViewModel.Common.isIdeaDone)
                {
                    if (ViewModel.Common.flgunplanned)
                        ideasVM.updateUnplannedVisitDetail();
                }
                
            }
            catch (Exception ex)
            {
                // Any exception in this handler, not only a missing app, shows the install
                // message.
                await DisplayAlert("", "Please install the apps from the store", "Ok");
            }
        }
         /// <summary>
         /// Starts an installed app by package name, or offers its store page when the app is not
         /// installed. It returns true when no exception occurs, including when the user declines
         /// the store, and false after a caught exception.
         /// </summary>
         public async Task<bool> Launch(String stringUri)
        {
            try
            {
                // The package manager returns null when no launchable app with that package name
                // is installed.
                var intent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(stringUri);
                if (intent != null)
                {
                    // NewTask is needed because the activity is started from the application
                    // context rather than from an activity.
                    intent.AddFlags(ActivityFlags.NewTask);
                    Android.App.Application.Context.StartActivity(intent);
                }
                else
                {
                    // Yes opens the store listing for the same package name; No rebuilds this menu
                    // page.
                    var action = await DisplayAlert("Search for app in the Store?", "would you like to search for the app in the store?", "yes", "no");
                    if (action)
                    {
                        intent = new Intent(Intent.ActionView);
                        intent.AddFlags(ActivityFlags.NewTask);
                        // The package name is appended as the store listing's id query value.
                        intent.SetData(Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + stringUri));
                        Android.App.Application.Context.StartActivity(intent);
                    }
                    else
                    {
                        Application.Current.MainPage = new CustomerMenu();
                    }
                }
        // Task.FromResult wraps a value that is already known, so the await finishes at once.
        return await Task.FromResult(true);
         }
            catch
            {}
            // Exceptions from the package manager or StartActivity end here, so callers' catch
            // blocks around Launch do not see them.
            return await Task.FromResult(false);
        }
        /// <summary>
        /// Opens the total agreement page once today's visit exists or the outlet is unplanned,
        /// stamping its start time first.
        /// </summary>
        async void btnTotAgree_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (btnTotAgree.Opacity != 1)
                    return;
                customerVisitVM.getTodayStatus(ViewModel.Common.intCustomerId);
                if (customerVisitVM.listCustomerVisitStatus.Count > 0)
                {
                    // The start time is kept in Common for that page to use; here the page is set
                    // directly, with no busy page.
                    ViewModel.Common.callEvalStartDateTime = DateTime.Now;

                    Application.Current.MainPage = new cntTotalAgreement();
                }
                else
                {
                    if (ViewModel.Common.flgunplanned)
                    {
                        ViewModel.Common.callEvalStartDateTime = DateTime.Now;

                        Application.Current.MainPage = new cntTotalAgreement();
                    }
                    else
                    {
                        var action = await DisplayAlert("Alert!", "You have to make a call first", "Ok", "Cancel");
                        if (action)
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                        else
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the shopper impact page under the same visit-or-unplanned rule as the other steps.
        /// </summary>
        async void btnShopper_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (btnShopper.Opacity != 1)
                    return;
                customerVisitVM.getTodayStatus(ViewModel.Common.intCustomerId);
                if (customerVisitVM.listCustomerVisitStatus.Count > 0)
                {
                    // Stamps the start time the shopper page reads from Common before that page
                    // replaces this one.
                    ViewModel.Common.posEvalStartDateTime = DateTime.Now;

                    Application.Current.MainPage = new tbImpactShoper();
                }
                else
                {
                    if (ViewModel.Common.flgunplanned)
                    {
                        ViewModel.Common.posEvalStartDateTime = DateTime.Now;

                        Application.Current.MainPage = new tbImpactShoper();
                    }
                    else
                    {
                        var action = await DisplayAlert("Alert!", "You have to make a call first", "Ok", "Cancel");
                        if (action)
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                        else
                        {
                            Application.Current.MainPage = new CustomerMenu();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the customer data collection page, but only after Opening has brought this button
        /// to full opacity.
        /// </summary>
        void btnValidate_Clicked(object sender, EventArgs e)
        {
            if (btnValidate.Opacity != 1)
                return;
            // Resets the new-customer flag, so the data page edits the existing customer chosen
            // before this menu.
            ViewModel.Common.NewCustomer = false;
            // Refreshes the database size in Common before the data page opens; Opening later
            // copies that value into the visit row's BatteryLevel.
            ViewModel.Common.getDatabseSize();
            ViewModel.Common.cusEditStartDateTime = DateTime.Now;
            // Busy page first, then the data page from a later main-thread callback.
            Application.Current.MainPage = new busyIndicator();
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new tbDataCollectionView();
            });
        }
        /// <summary>
        /// Opens the evaluation page under the visit-or-unplanned rule. This handler has no
        /// try/catch, so any exception from getTodayStatus or page creation is not caught here.
        /// </summary>
        async void btnEval_Clicked(object sender, EventArgs e)
        {
            if (btnEval.Opacity != 1)
                return;
            // Refreshes the shared visit status list; only its count is checked.
            customerVisitVM.getTodayStatus(ViewModel.Common.intCustomerId);
            if (customerVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // Evaluation, competitive analysis and business development share one page, so
                // their three start times are stamped together.
                ViewModel.Common.surveyStartDateTime = DateTime.Now;
                ViewModel.Common.competitiveAnalysisStartDateTime = DateTime.Now;
                ViewModel.Common.businessDevStartDateTime = DateTime.Now;

                Application.Current.MainPage = new busyIndicator();
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = new tbEvaluation();
                });
            }
            else
            {
                if (ViewModel.Common.flgunplanned)
                {
                    ViewModel.Common.surveyStartDateTime = DateTime.Now;
                    ViewModel.Common.competitiveAnalysisStartDateTime = DateTime.Now;
                    ViewModel.Common.businessDevStartDateTime = DateTime.Now;

                    Application.Current.MainPage = new busyIndicator();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new tbEvaluation();
                    });
                }
                else
                {
                    // Without a call both answers rebuild this page, and no start time is stamped.
                    var action = await DisplayAlert("Alert!", "You have to make a call first", "Ok", "Cancel");
                    if (action)
                    {
                        Application.Current.MainPage = new CustomerMenu();
                    }
                    else
                    {
                        Application.Current.MainPage = new CustomerMenu();
                    }
                }
            }
        }
    }
}
