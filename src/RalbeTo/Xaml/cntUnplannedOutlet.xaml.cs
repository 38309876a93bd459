/*
 * Records a visit to an outlet that is not on the plan. It validates the typed name, address and
 * town, builds one ListUnplannedOutlet record and passes it to
 * UnplannedVisitViewModel.manipulateData, then replaces the root page with CustomerMenu. The
 * constructor reads the battery level and subscribes to location updates, and the record later
 * copies those coordinates from Common.gLat and Common.glong. The visit detail number and outlet
 * number are both built from config rows read through ConfigViewModel. Most values are also
 * written to static Common fields, so they outlive this page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using RalbeTo.Interfaces;
using RalbeTo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using TORVANEX;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntUnplannedOutlet : ContentPage
    {
        private UnplannedVisitViewModel unplannedVisitVM;
        public ObservableCollection<ListUnplannedOutlet> listUnplanned;
        private ConfigViewModel confVM;
        private IList<Config> lconf;
        /// <summary>
        /// These hold the last generated numbers for the life of this page, so a later call that
        /// finds no config row returns the earlier number again.
        /// </summary>
        string strNextUnplannedVisitDetailId = "";
        string strNextUnplannedOTNo = "";
        public cntUnplannedOutlet()
        {
            InitializeComponent();
            unplannedVisitVM = new UnplannedVisitViewModel();
            confVM = new ConfigViewModel();
            // The percentage is kept as text and later joined with the database size into
            // BatteryLevel, for example 80 becomes "80/" followed by the size text.
            Common.batterypercentage = Plugin.Battery.CrossBattery.Current.RemainingChargePercent.ToString();

            // Any exception from getting the location service or subscribing to it is swallowed,
            // so the page still opens and the coordinates keep whatever values Common already
            // held.
            try
            {
                Common.loc = DependencyService.Get<ILocation>();
                Common.loc.locationObtained += (object ss, ILocationEventArgs ee) =>
                {
                    Common.gLat = ee.lat;
                    Common.glong = ee.lng;
                };
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returning true consumes the back press at once, because the confirmation dialog runs
        /// asynchronously after this method has returned; the page changes only on "Yes".
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var answer = await DisplayAlert("Unplanned Outlet", "Do you really want to exit?", "Yes", "No");
                if (answer)
                {
                    Common.flgunplanned = false;
                    Common.exitToCF = false;
                    Xamarin.Forms.Application.Current.MainPage = new MenuPage();
                }
            });
            return true;
        }

        private void btnnext_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before validation, so it stays true even when the name or
                // address check fails.
                Common.flgunplanned = true;

                // IsNullOrWhiteSpace already covers the empty, single-space and null tests, so any
                // blank or whitespace-only name stops here.
                if (txtBxunplannedOutlet.Text == "" || txtBxunplannedOutlet.Text == " " || txtBxunplannedOutlet.Text == null || string.IsNullOrWhiteSpace(txtBxunplannedOutlet.Text))
                {
                    // The alert is not awaited, and the method returns right after showing it.
                    DisplayAlert("", "Please Enter Outlet Name", "OK");
                }
                else if (txtBxunplannedOutletAddress.Text == "" || txtBxunplannedOutletAddress.Text == " " || txtBxunplannedOutletAddress.Text == null || string.IsNullOrWhiteSpace(txtBxunplannedOutletAddress.Text))
                {
                    DisplayAlert("", "Please Enter Outlet Address", "OK");
                }
                else
                {
                    // These values go into Common before either number is generated, so they are
                    // set even if generation stops the save.
                    Common.unplannedOTName = txtBxunplannedOutlet.Text;
                    Common.CustomerName = txtBxunplannedOutlet.Text;
                    Common.unplannedOTAddress = txtBxunplannedOutletAddress.Text;
                    Common.unplannedOTTown = txtBxunplannedOutletTown.Text;
                    Common.unplannedstartTime = DateTime.Now;

                    listUnplanned = new ObservableCollection<ListUnplannedOutlet>();
                    ListUnplannedOutlet lunplanned = new ListUnplannedOutlet();
                    // The visit detail number comes first, and an empty result aborts before the
                    // outlet number counter is touched.
                    lunplanned.unplannedVisitDetailNo = GenerateNextUnplannedVisitDetailNO();
                    if (string.IsNullOrEmpty(lunplanned.unplannedVisitDetailNo))
                    {
                        return;
                    }
                    Common.visitDetailNo = lunplanned.unplannedVisitDetailNo;
                    lunplanned.unplannedOTNo = GenerateNextUnplannedOTNO();
                    Common.intCustomerId = lunplanned.unplannedOTNo;
                    lunplanned.outletName = Common.unplannedOTName;
                    lunplanned.outletAddress = Common.unplannedOTAddress;
                    // Town is optional, and an empty, single-space or null entry is stored as
                    // null.
                    if (txtBxunplannedOutletTown.Text == "" || txtBxunplannedOutletTown.Text == " " || txtBxunplannedOutletTown.Text == null)
                    {
                        lunplanned.outletTown = null;
                    }
                    else
                    {
                        lunplanned.outletTown = Common.unplannedOTTown;
                    }
                    // Convert.ToDateTime parses the shared transaction date with the current
                    // culture; a string it cannot parse throws, and the catch below shows the
                    // message.
                    lunplanned.visitDate = Convert.ToDateTime(Common.strTransactionDate);
                    lunplanned.userId = Common.UserId;
                    lunplanned.remark = null;
                    // The coordinates pass through their string form into float, taking whatever
                    // the last location event, or earlier code, left in Common.
                    lunplanned.gpsLat = float.Parse(Common.gLat.ToString());
                    lunplanned.gpsLong = float.Parse(Common.glong.ToString());
                    lunplanned.callStartTime = Common.unplannedstartTime;
                    lunplanned.callEndTime = null;
                    // Every section flag starts false and callEndTime starts null, because the
                    // visit has just begun.
                    lunplanned.IsstockCheckDone = false;
                    lunplanned.IsTotalAgreementDone = false;
                    lunplanned.IsImpactDone = false;
                    lunplanned.IsEvaluationDone = false;
                    lunplanned.IsCompetitiveDone = false;
                    lunplanned.IsBusinessDevDone = false;
                    lunplanned.Version = Common.AppVersion;
                    lunplanned.BatteryLevel = Common.batterypercentage + "/" + Common.strDatabasesize;

                    listUnplanned.Add(lunplanned);
                    // The page is swapped only after manipulateData returns; if it throws, the
                    // catch below shows the error and the rep stays on this screen with both
                    // counters already advanced.
                    unplannedVisitVM.manipulateData(listUnplanned);

                    // This line is reached only if manipulateData returns normally.
                    Xamarin.Forms.Application.Current.MainPage = new CustomerMenu();
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// The number is the trimmed prefix, the user id and the counter joined as text; for
        /// example, prefix "UV ", user "U7" and counter 15 give "UVU715".
        /// </summary>
        public string GenerateNextUnplannedVisitDetailNO()
        {
            try
            {
                string userId = Common.UserId;
                lconf = confVM.getDetailsFromConfig(userId);
                // With no config row the method still returns, giving an empty string on first
                // use, and btnnext_Clicked then stops without saving the visit.
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "OK");
                }
                // Each config row rebuilds the number and triggers a counter update, so with
                // several rows the last row's number wins and the update runs once per row.
                foreach (var item in lconf)
                {
                    strNextUnplannedVisitDetailId = item.NextUnplannedVisitDetailPrefix.Trim() + Common.UserId + (item.NextUnplannedVisitDetaiId).ToString();
                    Common.visitDetailNo = strNextUnplannedVisitDetailId;
                    // This runs after the number is built from the value already read, so the
                    // returned number is the one read before the update.
                    unplannedVisitVM.updateNextUnplannedVisitDetailID("NextUnplannedVisitDetailId");
                }
            }
            catch (Exception ex)
            {
                // After an error, such as a null prefix failing on Trim, the method still returns
                // the field, which is the earlier number or empty.
                DisplayAlert("Error in Configuation table", ex.Message, "OK");
            }
            return strNextUnplannedVisitDetailId;
        }

        /// <summary>
        /// This uses the same scheme as the visit detail number, with the outlet prefix and
        /// counter; the result is also written to Common.unplannedOutletId.
        /// </summary>
        public string GenerateNextUnplannedOTNO()
        {
            try
            {
                string userId = Common.UserId;
                lconf = confVM.getDetailsFromConfig(userId);
                if (lconf.Count == 0)
                {
                    DisplayAlert("", "Configuration required", "OK");
                }
                foreach (var item in lconf)
                {
                    strNextUnplannedOTNo = item.NextUnplannedOTNoPrefix.Trim() + Common.UserId + (item.NextUnplannedOTNo).ToString();
                    Common.unplannedOutletId = strNextUnplannedOTNo;
                    unplannedVisitVM.updateNextUnplannedOTNo("NextUnplannedOTNo");
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error in Configuation table", ex.Message, "OK");
            }
            return strNextUnplannedOTNo;
        }

        private void txtBxunplannedOutlet_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke is checked against the allowed character set, and one disallowed
            // character clears the whole field; for example, "Café" is wiped because of "é".
            // Setting the text to empty raises TextChanged again, and that call passes because the
            // text is empty.
            if (txtBxunplannedOutlet.Text != "" && txtBxunplannedOutlet.Text != null && (!(Regex.IsMatch(txtBxunplannedOutlet.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$"))))
            {
                DisplayAlert("Alert", "Invalid Name", "OK");
                txtBxunplannedOutlet.Text = string.Empty;
                return;
            }

            // Text longer than 100 characters only loses focus; it is not shortened.
            if (txtBxunplannedOutlet.Text.Length > 100)
            {
                txtBxunplannedOutlet.Unfocus();
            }
        }

        private void txtBxunplannedOutletAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Address uses the same character set and 100-character focus rule as the name.
            if (txtBxunplannedOutletAddress.Text != "" && txtBxunplannedOutletAddress.Text != null && (!(Regex.IsMatch(txtBxunplannedOutletAddress.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$"))))
            {
                DisplayAlert("Alert", "Invalid Address", "OK");
                txtBxunplannedOutletAddress.Text = string.Empty;
                return;
            }

            if (txtBxunplannedOutletAddress.Text.Length > 100)
            {
                txtBxunplannedOutletAddress.Unfocus();
            }
        }

        private void txtBxunplannedOutletTown_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Town uses the same check; clearing it here makes btnnext_Clicked store the town as
            // null.
            if (txtBxunplannedOutletTown.Text != "" && txtBxunplannedOutletTown.Text != null && (!(Regex.IsMatch(txtBxunplannedOutletTown.Text.ToString(), @"^[a-zA-Z0-9_\-/.,()@#$&+?!;:'""* ]*$"))))
            {
                DisplayAlert("Alert", "Invalid Town", "OK");
                txtBxunplannedOutletTown.Text = string.Empty;
                return;
            }
            if (txtBxunplannedOutletTown.Text.Length > 100)
            {
                txtBxunplannedOutletTown.Unfocus();
            }
        }
    }
}
