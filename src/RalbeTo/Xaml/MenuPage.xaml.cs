/*
 * Runs the main carousel screen after login. It loads the route picker and the planned-outlet list
 * from LoginViewModel, and turns taps on outlets, menu items and buttons into navigation by
 * replacing App.Current.MainPage. The chosen outlet is passed to later pages through static fields
 * on Common (customer id, name, address parts and flags), so each handler writes those fields
 * before it switches pages. Several handlers first compare today's date with
 * Common.strTransactionDate, filling that value from LoginVM.sets when it is empty, and send the
 * user to the sync page when the two differ. The list can hold either of two item types, and
 * RouteBindCount records which binding method filled it so that the selection handler casts items
 * correctly.
 */
using System;
using TORVANEX;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using ZENVAROApp.ViewModel;
using Plugin.Connectivity;
using System.Linq;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : CarouselPage
    {
        /// <summary>
        /// LoginVM is replaced by a new instance inside BindOtherPSA and again inside BindPOT, so
        /// any collection read from it must be reloaded on the current instance.
        /// </summary>
        private LoginViewModel LoginVM; private ConfigViewModel configVM;
        private CustomerVisitViewModel CustVisitVM;
        VisitStatusViewModel visitVM;
        /// <summary>
        /// backstatus is set only by the maintenance button.
        /// </summary>
        bool backstatus = false; bool VN;
        string message = "Please Enter Code";
        int uotindex =-1;
        string UnplannedRouteId;
        bool blnChkDailyStock = false;
        bool blnChkTopup = false;
        /// <summary>
        /// callstart and callend hold the call times from the outlet last chosen through the
        /// context menu. MenuItem_Clicked resets both to DateTime.MinValue after testing them.
        /// </summary>
        DateTime callstart;
        DateTime callend;
        /// <summary>
        /// 0 means listViewPOT holds getPlannedOutlets rows from BindPOT. Any other value means it
        /// holds getPlannedOutletsR rows from BindPOTbyRoute. The field defaults to 0, which
        /// matches the constructor calling BindPOT.
        /// </summary>
        int RouteBindCount;
        public class TodoItem
        {
          
            public string Name { get; set; }
            public string Address { get; set; }
            public string Time { get; set; }
        }
        /// <summary>
        /// Binds the route picker first, then the planned list. BindPOT creates a fresh LoginVM, so
        /// the instance that loaded the routes is discarded before the page is shown.
        /// </summary>
        public MenuPage()
        {
            InitializeComponent();
            GC.Collect();
            // Clears the shared sync-failure flag each time the menu is rebuilt.
            Common.syncfail = false;
            this.visitVM = new VisitStatusViewModel();
            this.CustVisitVM = new CustomerVisitViewModel();
            BindOtherPSA();
            BindPOT();
            getdbsize();
        }
        public void disablewithendPrint()
        {

        }
        /// <summary>
        /// Fills the route picker only when GetRoutes returned at least one route, so an empty
        /// result leaves the picker's previous ItemsSource in place.
        /// </summary>
        private void BindOtherPSA()
        {
            try
            {
                LoginVM = new LoginViewModel();
                LoginVM.GetRoutes();
                if (LoginVM.OBUPRoute.Count != 0)
                {
                  
                    cmbpotrouts.ItemsSource = LoginVM.OBUPRoute;
                }
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");
               
            }
        }
        /// <summary>
        /// Picking a route switches the outlet list between the full planned list and a single
        /// route's outlets.
        /// </summary>
        private void OtherPSA_SelectionChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (cmbpotrouts.SelectedIndex != -1 && uotindex != cmbpotrouts.SelectedIndex)
                {
                    // Routes are reloaded here because BindPOT may have replaced LoginVM since the
                    // picker was filled, and SelectedIndex must index into the same list the
                    // picker shows.
                    LoginVM.GetRoutes();
                    UnplannedRouteId = LoginVM.OBUPRoute[cmbpotrouts.SelectedIndex].RouteName;
                    // The "Select One" entry restores the unfiltered planned list and sets
                    // RouteBindCount back to 0, so later selections are cast as getPlannedOutlets.
                    if (UnplannedRouteId == "Select One")
                    {
                        BindPOT();
                        RouteBindCount = 0;
                    }
                    else
                    {
                        BindPOTbyRoute();
                        // Any nonzero count marks the list as holding route-filtered rows. Only
                        // zero versus nonzero is tested.
                        RouteBindCount++;
                    }

                }
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");               
            }
        }
        void getdbsize()
        {
            // Converts the used database size from bytes to megabytes (1048576 = 1024 × 1024). For
            // example, 5,242,880 bytes gives 5.
            Common.strDatabasesize = (Common.sOffline.DbInfo.UsedSize / 1048576).ToString();
            Common.strDatabasesize2 = (Common.sOffline.DbInfo.UsedSize / 1048576).ToString();
            Common.batterypercentage = Plugin.Battery.CrossBattery.Current.RemainingChargePercent.ToString();
        }
        /// <summary>
        /// Loads planned outlets into a new LoginVM and puts a synthetic "Unplanned Outlet" row
        /// with CustomerId "0" at the top. Selecting that row leads to the unplanned-outlet page.
        /// </summary>
        private void BindPOT()
        {
            try
            {
              
                Color color1 = Color.FromHex("#008000");
                Color color2 = Color.FromHex("#0000ff");

                    LoginVM = new LoginViewModel();
                    LoginVM.GetCustomers();
                // The synthetic row is added only when real outlets exist, so an empty day shows
                // no rows at all.
                if (LoginVM.OBPCustomer.Count != 0)
                {
                    LoginVM.OBPCustomer.Insert(0, new getPlannedOutlets
                    {
                        CustomerId = "0",
                        CutomerName = "Unplanned Outlet",
                        Address = "",
                        BackColor = color1
                    });
                }

                // ItemsSource is assigned only if some row other than the synthetic one is
                // present. The rows are ordered by sequence, so the inserted row's place depends
                // on its sequence value, not on its insert position.
                if (LoginVM.OBPCustomer.Count > 0)
                {
                    foreach (getPlannedOutlets ot in LoginVM.OBPCustomer)
                    {
                        if (ot.CustomerId != "0")
                        {
                            listViewPOT.ItemsSource = LoginVM.OBPCustomer.OrderBy(p => p.sequence);
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
        /// <summary>
        /// Same as BindPOT but for the route in UnplannedRouteId, using the R-suffixed collection
        /// and type. Unlike BindPOT, it clears the list when the route has no outlets.
        /// </summary>
        private void BindPOTbyRoute()
        {
            try
            {

                Color color1 = Color.FromHex("#008000");
                Color color2 = Color.FromHex("#0000ff");

                LoginVM.GetCustomersR(UnplannedRouteId);
                if (LoginVM.OBPCustomerR.Count != 0)
                {
                    LoginVM.OBPCustomerR.Insert(0, new getPlannedOutletsR
                    {
                        CustomerId = "0",
                        CutomerName = "Unplanned Outlet",
                        Address = "",
                        BackColor = color1
                    });
                }

                if (LoginVM.OBPCustomerR.Count > 0)
                {
                    foreach (getPlannedOutletsR ot in LoginVM.OBPCustomerR)
                    {
                        if (ot.CustomerId != "0")
                        {
                            listViewPOT.ItemsSource = LoginVM.OBPCustomerR.OrderBy(p => p.sequence);
                        }
                    }
                }
                else {
                    listViewPOT.ItemsSource = null;
                }
            }

            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
        private void POT_SelectionChanged()
        {
        }

        /// <summary>
        /// Handles a tap on an outlet row: it checks the transaction date, requests a location fix,
        /// then routes to the unplanned-outlet page, a visit-reason prompt, or the customer menu.
        /// </summary>
        private void listViewItem_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                try
                {
                    if (RalbeTo.ViewModel.Common.strTransactionDate == null)
                    {
                        DateTime nowtime;
                        nowtime = LoginVM.sets.TransactionDate;
                        nowtime = nowtime.Date;
                        RalbeTo.ViewModel.Common.strTransactionDate = nowtime.ToString();
                    }
                    DateTime td;
                    td = DateTime.Now; td = td.Date;
                    // Both sides are reduced to whole dates. For example, if the stored
                    // transaction date is yesterday, the check fails and the user is sent to sync
                    // with prevdayend set instead of opening the outlet.
                    if (Convert.ToDateTime(td.ToString()) != Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate))
                    {
                        this.DisplayAlert("", "Day end synchronization incomplete on : " + Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate).ToString("dd-MMM-yyyy"), "Ok");
                        RalbeTo.ViewModel.Common.prevdayend = true;
                        App.Current.MainPage = new cntSync();
                        return;
                    }
                    try
                    {

                        // The location service is created and subscribed only once, so repeated
                        // taps do not stack duplicate handlers that write gLat and glong.
                        if (Common.loc == null)
                        {
                            Common.loc = DependencyService.Get<RalbeTo.Interfaces.ILocation>();
                            Common.loc.locationObtained += (ss, ee) =>
                            {
                                Common.gLat = ee.lat;
                                Common.glong = ee.lng;
                            };
                        }
                        // A location fix is requested on every tap. Errors from the location
                        // service are swallowed so that opening the outlet still proceeds.
                        Common.loc.ObtainMyLocation();
                        System.Threading.Tasks.Task.Delay(3000);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                catch (Exception ex)
                {
                    DisplayAlert("Alert", ex.ToString(), "OK");
                    BuggerChecker.ReportException(ex, ex.Message);
                }
                // The cast must match the type that filled the list. RouteBindCount is the only
                // record of which binding method ran last.
                if (RouteBindCount == 0)
                {
                    
                    getPlannedOutlets objcustomer = (getPlannedOutlets)listViewPOT.SelectedItem;
                    RalbeTo.ViewModel.Common.intCustomerId = objcustomer.CustomerId.ToString();
                    RalbeTo.ViewModel.Common.CustomerName = objcustomer.CutomerName;
                    string strOutletScheduleTime = objcustomer.VisitScheduleTime;
                }
                else
                {
                    getPlannedOutletsR objcustomer = (getPlannedOutletsR)listViewPOT.SelectedItem;
                    RalbeTo.ViewModel.Common.intCustomerId = objcustomer.CustomerId.ToString();
                    RalbeTo.ViewModel.Common.CustomerName = objcustomer.CutomerName;
                    string strOutletScheduleTime = objcustomer.VisitScheduleTime;
                }

                // Called for the synthetic row too, with id "0". Its result is used only when the
                // name is not "Unplanned Outlet".
                TORVANEX.OutletInfo objcustomer1 = LoginVM.GetCustomerDetail(RalbeTo.ViewModel.Common.intCustomerId);

                if (RalbeTo.ViewModel.Common.CustomerName == "Unplanned Outlet")
                {
                    RalbeTo.ViewModel.Common.flgunplanned = true;
                    App.Current.MainPage = new cntUnplannedOutlet();
                }
                else if (objcustomer1 != null)
                {
                    RalbeTo.ViewModel.Common.intCustomerId = objcustomer1.OTNo;
                    RalbeTo.ViewModel.Common.CustomerName = objcustomer1.OTName;
                    Int32 intVisitReasonId = 0;
                    CustVisitVM = new CustomerVisitViewModel();
                    CustVisitVM.getTodayStatus(RalbeTo.ViewModel.Common.intCustomerId);


                    // If several visit-status rows exist, the ReasonId of the last one is used. A
                    // null ReasonId throws here and ends in the outer catch.
                    if (CustVisitVM.listCustomerVisitStatus.Count > 0)
                    {
                        foreach (CustomerVisitStatus obj in CustVisitVM.listCustomerVisitStatus)
                        {
                            intVisitReasonId = obj.ReasonId.Value;
                        }
                    }
                    // A nonzero reason means the outlet already has a visit reason for today. Both
                    // answers rebuild MenuPage, and only "Ok" also sets
                    // isCustomerVisitStatusClick.
                    if (intVisitReasonId != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (await DisplayAlert("", "You have given a reason", "Ok", "Cancel") == true)
                            {
                                RalbeTo.ViewModel.Common.isCustomerVisitStatusClick = true;
                                App.Current.MainPage = new MenuPage();
                            }
                            else
                            {
                                App.Current.MainPage = new MenuPage();
                            }
                        });
                    }
                    else
                    {
                        if ((objcustomer1.CCTitle != null) && (objcustomer1.CCFirstName != null))
                        {
                            // Builds the owner name as the title text, a dot, then the first name
                            // with no space. CCTitle must parse as an int, or the outer catch
                            // shows the error.
                            RalbeTo.ViewModel.Common.OwnerName = LoginVM.getCustomerTitle(int.Parse(objcustomer1.CCTitle.ToString())) + "." + objcustomer1.CCFirstName;
                        }
                        else
                        {
                            RalbeTo.ViewModel.Common.OwnerName = "";
                        }
                        RalbeTo.ViewModel.Common.strAddress = objcustomer1.OTAddress;
                        RalbeTo.ViewModel.Common.Province = objcustomer1.OTProvince;
                        RalbeTo.ViewModel.Common.District = objcustomer1.OTDistrict;
                        RalbeTo.ViewModel.Common.Town = objcustomer1.OTTown;
                        RalbeTo.ViewModel.Common.Market = objcustomer1.Market;
                        RalbeTo.ViewModel.Common.Route = objcustomer1.SubRoute;
                        App.Current.MainPage = new CustomerMenu();

                    }
                     
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }
        /// <summary>
        /// Returning true consumes the back press. The logout question is asked asynchronously, and
        /// only "Yes" clears the customer list and opens the login page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Alert!", "Do you really want to logout?", "Yes", "No"))
                {
                    LoginVM.OBPCustomer = null;
                    App.Current.MainPage = new cntLogin();
                }
            });
            return true;
        }
        void getVisitDetailNo()
        {
        }
        bool UpdateVisitConfigTable()
        {
            return false;
        }
        private void checkVisitDetailHistrynumber()
        {

        }
        private void bindVisited()
        {
        }
        private void bindUOT()
        {

        }
        private void BindUOTCustomers()
        {
        }

        /// <summary>
        /// Both paths open the sync page. A date mismatch also shows the incomplete-day alert and
        /// sets prevdayend, so the sync page can tell the two cases apart.
        /// </summary>
        void btnSyncClick(object sender, System.EventArgs e)
        {
            RalbeTo.ViewModel.Common.SyncLoadStatus = "MAINMENU";

            DateTime nowtime;
            if (RalbeTo.ViewModel.Common.strTransactionDate == null)
            {
                nowtime = LoginVM.sets.TransactionDate;
                nowtime = nowtime.Date;
                RalbeTo.ViewModel.Common.strTransactionDate = nowtime.ToString();
            }
            nowtime = DateTime.Now;
            nowtime = nowtime.Date;
            if (Convert.ToDateTime(nowtime.ToString()) != Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate))
            {
                this.DisplayAlert("", "Day end synchronization incomplete on : " + Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate).ToString("dd-MMM-yyyy"), "Ok");
                RalbeTo.ViewModel.Common.prevdayend = true;
                App.Current.MainPage = new cntSync();
                return;
            }
            App.Current.MainPage = new cntSync();
        }
        public void checkDailyItemStock()
        {
        }
        private void btnPicturesClick(object sender, System.EventArgs e)
        {
            // Customer id "0" detaches the picture page from any outlet, and mainmenu marks that
            // it was opened from this menu.
            RalbeTo.ViewModel.Common.intCustomerId = "0";
            App.Current.MainPage = new CP_Picture();
            RalbeTo.ViewModel.Common.mainmenu = true;
        }
        /// <summary>
        /// The tap handlers move the carousel between its child pages by setting CurrentPage.
        /// </summary>
        private void imgRMenu_Tapped(object sender, System.EventArgs e)
        {
            this.CurrentPage = this.cntPOT;
        }
        private void imgLPOT_Tapped(object sender, System.EventArgs e)
        {
            this.CurrentPage = this.cntPOT;
        }

        private void imgRPOT_Tapped(object sender, System.EventArgs e)
        {
            this.CurrentPage = this.cntMenu;
        }

        private void imgLUOT_Tapped(object sender, System.EventArgs e)
        {
            this.CurrentPage = this.cntPOT;
        }

        private void imgRUOT_Tapped(object sender, System.EventArgs e)
        {

        }

        private void imgLVOT_Tapped(object sender, System.EventArgs e)
        {
        }
        private void btnMaintenance_Click(object sender, System.EventArgs e)
        {

            backstatus = true;
            RalbeTo.ViewModel.Common.mainm = false;
            App.Current.MainPage = new cntMaintenance();
        }

        /// <summary>
        /// Opens the visit-status page only when a sequence group exists for the transaction date.
        /// A result of 0 shows an alert and rebuilds this page.
        /// </summary>
        private void btnNoncoverageClick(object sender, System.EventArgs e)
        {
            try
            {
                if (RalbeTo.ViewModel.Common.strTransactionDate == null)
                {
                    DateTime nowtime;
                    nowtime = LoginVM.sets.TransactionDate;
                    nowtime = nowtime.Date;
                    RalbeTo.ViewModel.Common.strTransactionDate = nowtime.ToString();
                }
                if (visitVM.getCurrentGroupId(Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate).Date) == 0)
                {
                    this.DisplayAlert("", "No sequence assigned for today", "Ok");
                    App.Current.MainPage = new MenuPage();
                }
                else
                {
                    App.Current.MainPage = new cntVisitStatus();
                }
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                this.DisplayAlert("", ex.Message, "Ok");
            }

        }

        private void btnAMremakClick(object sender, System.EventArgs e)
        {
            // Opacity below 1 is treated as a disabled button, so taps do nothing until it is
            // shown fully opaque.
            if (btnAMremak.Opacity != 1)
            {
                return;
            }
            RalbeTo.ViewModel.Common.mainmenu = true;
            App.Current.MainPage = new cntAMRemark();

        }

        /// <summary>
        /// Handles a context-menu action on an outlet row. The outlet id comes from the item's
        /// CommandParameter, not from the list selection.
        /// </summary>
        void MenuItem_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                string value;
                try
                {

                    GC.Collect();
                    if (RalbeTo.ViewModel.Common.strTransactionDate == null)
                    {
                        DateTime nowtime;
                        nowtime = LoginVM.sets.TransactionDate;
                        nowtime = nowtime.Date;
                        RalbeTo.ViewModel.Common.strTransactionDate = nowtime.ToString();
                    }
                    DateTime td;
                    td = DateTime.Now; td = td.Date;
                    if (Convert.ToDateTime(td.ToString()) != Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate))
                    {
                        this.DisplayAlert("", "Day end synchronization incomplete on : " + Convert.ToDateTime(RalbeTo.ViewModel.Common.strTransactionDate).ToString("dd-MMM-yyyy"), "Ok");
                        RalbeTo.ViewModel.Common.prevdayend = true;
                        App.Current.MainPage = new cntSync();
                        return;
                    }
                    try
                    {

                        if (Common.loc == null)
                        {
                            Common.loc = DependencyService.Get<RalbeTo.Interfaces.ILocation>();
                            Common.loc.locationObtained += (ss, ee) =>
                            {
                                Common.gLat = ee.lat;
                                Common.glong = ee.lng;
                            };
                        }
                        Common.loc.ObtainMyLocation();
                        System.Threading.Tasks.Task.Delay(3000);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                catch (Exception ex)
                {
                    DisplayAlert("Alert", ex.ToString(), "OK");
                    BuggerChecker.ReportException(ex, ex.Message);
                }
                // A sender that is not a MenuItem makes this throw, and the outer catch reports
                // it.
                RalbeTo.ViewModel.Common.intCustomerId = (sender as Xamarin.Forms.MenuItem).CommandParameter as string;
                value = RalbeTo.ViewModel.Common.intCustomerId;
                // Empty, single-space, null and "0" ids are ignored. "0" is the synthetic
                // unplanned row.
                if (value != "" && value != " " && value != null && value != "0")
                {
                    // Hours and minutes are not zero-padded. For example, 9:05 becomes "9:5".
                    RalbeTo.ViewModel.Common.strReportedTime = DateTime.Now.TimeOfDay.Hours.ToString() + ":" + DateTime.Now.TimeOfDay.Minutes.ToString();
                    RalbeTo.ViewModel.Common.NewCustomer = false;

                    TORVANEX.OutletInfo objcustomer = LoginVM.GetCustomerDetail(value);
                    if (objcustomer != null)
                    {
                        RalbeTo.ViewModel.Common.intCustomerId = objcustomer.OTNo;
                        RalbeTo.ViewModel.Common.CustomerName = objcustomer.OTName;
                    }
                    // CustVisitVM here is the instance from the constructor, or the one replaced
                    // by the last outlet tap.
                    CustVisitVM.getTodayStatus(RalbeTo.ViewModel.Common.intCustomerId);
                    if (CustVisitVM.listCustomerVisitStatus.Count > 0)
                    {
                        foreach (CustomerVisitStatus lstCVStatus in CustVisitVM.listCustomerVisitStatus)
                        {
                            // The last status row wins. A null CallStartDateTime or
                            // CallEndDateTime throws at .Value and is reported by the outer catch.
                            callstart = lstCVStatus.CallStartDateTime.Value;
                            callend = lstCVStatus.CallEndDateTime.Value;
                        }
                    }
                    // DateTime.MinValue means no time was recorded. If either time is set, both
                    // are cleared and the page stays. Only when both are unset does the handler
                    // open cntVisitStatusLP. The fields are cleared in both branches, so a later
                    // click with no status rows takes the navigation branch.
                    if (callstart != Convert.ToDateTime("01/01/0001 12:00:00 AM") || callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                    {
                        callstart = Convert.ToDateTime("01/01/0001 12:00:00 AM");
                        callend = Convert.ToDateTime("01/01/0001 12:00:00 AM");
                    }
                    else if (callstart == Convert.ToDateTime("01/01/0001 12:00:00 AM") || callend == Convert.ToDateTime("01/01/0001 12:00:00 AM"))
                    {
                        callstart = Convert.ToDateTime("01/01/0001 12:00:00 AM");
                        callend = Convert.ToDateTime("01/01/0001 12:00:00 AM");
                        App.Current.MainPage = new cntVisitStatusLP();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                BuggerChecker.ReportException(ex, ex.Message);
                DisplayAlert("Alert", ex.ToString(), "OK");
            }
        }

        /// <summary>
        /// Clears every per-outlet field on Common and sets NewCustomer, so the data-collection
        /// page starts with no outlet and a new end timestamp.
        /// </summary>
        private void btnNewCustomerClick(object sender, System.EventArgs e)
        {
            try
            {
                RalbeTo.ViewModel.Common.NewCustomer = true;
                RalbeTo.ViewModel.Common.CustomerName = "";
                RalbeTo.ViewModel.Common.OwnerName = "";
                RalbeTo.ViewModel.Common.strAddress = "";
                RalbeTo.ViewModel.Common.intCustomerId = null;
                RalbeTo.ViewModel.Common.Province = 0;
                RalbeTo.ViewModel.Common.District = 0;
                RalbeTo.ViewModel.Common.Town = "";
                RalbeTo.ViewModel.Common.Market = "";
                RalbeTo.ViewModel.Common.Route = "";
                RalbeTo.ViewModel.Common.outletEndDateTime = System.DateTime.Now;
                // The busy page is set first, and the switch to the data-collection page is queued
                // on the main thread, so the busy page is in place until that queued call runs.
                App.Current.MainPage = new busyIndicator();
                Device.BeginInvokeOnMainThread((() =>
                {
                    App.Current.MainPage = new tbDataCollectionView();
                }));
            }
            catch (Exception ex)
            {
                // Errors are only reported, with no alert, so a failure here leaves whichever page
                // was last assigned.
                BuggerChecker.ReportException(ex, ex.Message);
            }
        }
    }
}
