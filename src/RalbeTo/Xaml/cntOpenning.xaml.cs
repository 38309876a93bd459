/*
 * Builds a swipeable customer summary from carousel child pages: the constructor calls bind, which
 * fills each page from view model queries for the customer in Common and removes pages whose data
 * came back empty. After binding, the constructor reads today's visit status. If that status gives
 * a call end time, the business remark grid is disabled whenever outlet activities exist. The back
 * button and the save button both confirm through an alert run on the main thread. Saving deletes
 * the customer's remark items and drops the remark page from the carousel.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalbeTo.ViewModel;
using System.Collections.ObjectModel;

namespace RalbeTo.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cntOpenning : CarouselPage
    {
        /// <summary>
        /// Used only by the constructor for the remark lock check; objSurvey3 feeds the remark grid
        /// and is replaced when saving.
        /// </summary>
        SurveyMenuViewModel objSurvey1;
        SurveyMenuViewModel objSurvey2;
        SurveyMenuViewModel objSurvey3;
        SummaryViewModel vm;
        SummaryViewModel vm1;
        SummaryViewModel vm2;


        /// <summary>
        /// Running sum of LastMonthSale. bind adds to it without resetting, so the total holds only
        /// because bind runs once, from the constructor.
        /// </summary>
        decimal total;
        /// <summary>
        /// Holds the activity names for the last outlet activity that bind processes; each loop
        /// pass replaces it.
        /// </summary>
        ObservableCollection<ListActivities> act;
        CustomerVisitViewModel CustVisitVM;
        DateTime callstart;
        /// <summary>
        /// Both stay at the DateTime default unless a visit status row sets them; the constructor
        /// compares callend against that default.
        /// </summary>
        DateTime callend;
        #region Constructors


        public cntOpenning()
        {
            InitializeComponent();

            // bind runs after InitializeComponent because it writes to the named XAML controls and
            // removes child pages.
            bind();

            objSurvey1 = new SurveyMenuViewModel();
            CustVisitVM = new CustomerVisitViewModel();
            CustVisitVM.getTodayStatus(Common.intCustomerId);
            if (CustVisitVM.listCustomerVisitStatus.Count > 0)
            {
                // With several status rows, the last row sets both times; .Value throws if either
                // time is null.
                foreach (var item in CustVisitVM.listCustomerVisitStatus)
                {
                    callstart = item.CallStartDateTime.Value;
                    callend = item.CallEndDateTime.Value;
                }
            }

            // The literal is the default DateTime, so this branch runs only when a status row
            // supplied a real end time; existing remarks are then made read-only.
            if (callend != Convert.ToDateTime("01/01/0001 12:00:00 AM"))
            {
                objSurvey1.getDataByOutletWiseActivity1(Common.intCustomerId);
                if (objSurvey1.listOutletWiseActivity1.Count > 0)
                {
                    businessRemarkListgrid.IsEnabled = false;
                }
            }
        }


        public void bind()
        {

            vm = new SummaryViewModel();
            vm1 = new SummaryViewModel();
            vm2 = new SummaryViewModel();
            objSurvey2 = new SurveyMenuViewModel();
            objSurvey3 = new SurveyMenuViewModel();
            // The customer name heads each of the six summary pages.
            Creditsummurypvt.Text = Common.CustomerName;
            Historysummurypvt.Text = Common.CustomerName;
            Loyaltysummurypvt.Text = Common.CustomerName;
            Loyalty1summurypvt.Text = Common.CustomerName;
            LastInvosummurypvt.Text = Common.CustomerName;
            Remarksummurypvt.Text = Common.CustomerName;

            //last 3 mon sale
            vm.getitems();
            Color red = new Color();
            Color green = new Color();
            Color limit = new Color();
            limit = Color.FromHex("#FFFF00");

            itemhistory.ItemsSource = vm.getPurchase;
            // With rows of 100.50, 200 and 50.25, total becomes 350.75, shown with two decimals by
            // N2.
            for (int i = 0; i < vm.getPurchase.Count; i++)
            {
                total += vm.getPurchase[i].LastMonthSale;
            }
            lbltotal.Text = total.ToString("N2");

            //end last 3 mon sale

            //outstanding invoices

            string crlimit = "";
            string crusage = "";
            // Limit and usage come back as strings and are parsed only for this comparison; limit
            // 5000 with usage 6200.50 turns the usage label yellow.
            vm1.getoutstandinginvoices( out crlimit, out crusage);
            lblcrdlimit.Text = crlimit;
            lblcrdusage.Text = crusage;
            if (Double.Parse(crlimit) < Double.Parse(crusage))
            {
                lblcrdusage.TextColor = limit;
            }
            gridinvoices.ItemsSource = vm1.getInvoices;
            //end outstanding invoices

            //loyalty

            vm2.getprogramlist();
            loyaltylistgrid.ItemsSource = vm2.getLoyalties;
            if (vm2.getLoyalties.Count > 0)
            {
                // status ends true only if every program's Achievement is at least its Target. The
                // loop stops at the first miss, so targets 10 and 20 with achievements 12 and 15
                // give red.
                bool status = false;
                // The message shows the first program's incentive only.
                lblMSG.Text = vm2.getLoyalties[0].Incentive.ToString();
                red = Color.FromHex("#FF0000");
                green = Color.FromHex("#008000");
                foreach (var item in vm2.getLoyalties.AsEnumerable())
                {

                    if (Convert.ToDecimal(item.Achievement.ToString()) >= Convert.ToDecimal(item.Target.ToString()))
                    {
                        status = true;
                    }
                    else
                    {
                        status = false;
                        break;
                    }
                }

                if (status == true)
                {
                    lblMSG.TextColor = green;
                }
                if (status == false)
                {
                    lblMSG.TextColor = red;
                }
            }
            //end loyalty

            //remark

            vm.getCustomerRemark();
            string remark2 = "";
            objSurvey2.getDataByOutletWiseActivity(Common.intCustomerId);
            if (objSurvey2.listOutletWiseActivity.Count > 0)
            {
                // Each pass replaces act, so only the activities for the last outlet activity id
                // remain after the loop.
                for (int j = 0; j < objSurvey2.listOutletWiseActivity.Count; j++)
                {
                    act = new ObservableCollection<ListActivities>();
                    act = objSurvey2.GetActivityNameById(objSurvey2.listOutletWiseActivity[j].ActivityId);
                }

                if (act.Count != 0)
                {
                    // Joins names with a comma and space and no trailing separator: A, B and C
                    // give "A, B, C".
                    for (int j = 0; j < act.Count; j++)
                    {
                        if (j == act.Count - 1)
                        {

                            remark2 += act.ElementAt(j).Activity;
                        }
                        else
                        {
                            remark2 += act.ElementAt(j).Activity + ", ";
                        }
                    }
                }
            }

            //end remark


            //new remark

            objSurvey3.getDataByOutletWiseActivity1(Common.intCustomerId);
            businessRemarkListgrid.ItemsSource = objSurvey3.listOutletWiseActivity1;

            // An empty list removes the remark page; the same page is also removed below when
            // vm.listBusinessDev is empty.
            if (objSurvey3.listOutletWiseActivity1.Count == 0)
            {
                this.Children.Remove(cntRemark);
            }
            //end new remark

            //loyalty summary

            vm.getprogramlist1();
            loyaltylistgrid1.ItemsSource = vm.getLoyalties1;
            string loyaltytotal = "";
            loyaltytotal = vm.getLoyaltyTotal().ToString();
            lblinctotal.Text = loyaltytotal.ToString();
            //end loyalty summary


            //last invoice
            vm.getlastInvoice();
            gridlastInv.ItemsSource = vm.listLastInvoice;


            // Usage is compared as text, so only an empty string or exactly "0.00" hides the
            // invoice page; "0" would keep it.
            if (crusage == "" || crusage == "0.00")
            {
                this.Children.Remove(cntGridInvoice);
            }

            if (vm2.getLoyalties.Count == 0)
            {
                this.Children.Remove(cntLoyalty);
            }

            if (vm.getLoyalties1.Count == 0)
            {
                this.Children.Remove(cntLoySummary);
            }

            if (vm.listBusinessDev.Count == 0)
            {
                this.Children.Remove(cntRemark);
            }

            if (vm.listLastInvoice.Count == 0)
            {
                this.Children.Remove(cntLastInvoice);
            }



        }

        #endregion

        /// <summary>
        /// this event is capturing pressing device back button
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The alert is awaited inside a main-thread callback because this override has to
                // return a bool at once.
                Device.BeginInvokeOnMainThread(async () =>
                {
                  var result = await DisplayAlert(Common.screenTitle, "Are you sure you want to Close?", "Yes", "No");

                    // Yes on a master-detail root opens its flyout instead of leaving the page.
                    if (result && Common.NavyPg is MasterDetailPage)
                    {
                    (Common.NavyPg as MasterDetailPage).IsPresented = true;
                    }
                    else if (result)
                    {
                        // Without a master-detail page, Yes leaves the page as Exit does.
                        Application.Current.MainPage = new CustomerMenu();
                    }
                });
            }
            catch
            {
            }

            // Returning true consumes the back press, so the page stays until the dialog answer is
            // handled.
            return true;
        }

        private void deleteTaskButton_Click_1(object sender, EventArgs e)
        {


            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                  var saveresult =  await DisplayAlert(Common.screenTitle, "Are you sure you want to Save?", "Yes", "No");

                    if (saveresult)
                    {
                       
                            // Any in-progress cell edit is ended before the items are deleted and
                            // the page is removed.
                            businessRemarkListgrid.CancelCellEdit();
                            // A fresh view model performs the delete and replaces the one bind
                            // loaded.
                            objSurvey3 = new SurveyMenuViewModel();

                            objSurvey3.deleteItem(Common.intCustomerId);

                            // The page is found by its title text, so this string must match the
                            // title set in XAML.
                            var b = this.Children.First(c => c.Title == "New Business / Customer Remark");

                            if ((b != null))
                            {
                                this.Children.Remove(b);
                            }
                        
                        
                    }

                });

            }

            catch (Exception ex)
            {
            // Shows the message of an exception thrown while scheduling the callback; the alert is
            // not awaited.
            DisplayAlert("Delete Remark", ex.Message, "Ok");

            }
    }
    }
}
